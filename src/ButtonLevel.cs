using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level select button that shows the lock state, the level name and the best time for the current
/// stage.
/// </summary>
public class ButtonLevel : MonoBehaviour
{
    int idxLevel;
    int miRecord;
    bool mbOpen;

    public GameObject objLock;
    public GameObject[] objColor;
    public Text txtLevel;
    public Text txtRecord;

    public void Init(int _idx, int _record, bool _open)
    {
        idxLevel = _idx;
        miRecord = _record;
        mbOpen = _open;

        SetUp();
    }

    public void Selected()
    {
        if(mbOpen == false)
        {
            return;
        }

        SoundManager.Instance.PlayButton();         // 버튼 사운드

        // The level is stored so the Game scene can load it after the scene change.
        DataManager.miCurrentLevel = idxLevel;      // 씬 바뀔때마다 Level정보를 다시 로드할 수 있도록 저장
        SceneManager.LoadScene("Game");    // 게임 화면으로 이동
    }

    void SetUp()
    {
        // objColor needs one entry for each of the three stages; only the current stage's colour
        // is shown.
        for (int i = 0; i < 3; i++)
        {
            if(i == DataManager.miCurrentStage)     // 스테이지에 있는 각각의 버튼 중 선택된 스테이지 외엔 비활성화
            {
                objColor[i].SetActive(true);
            }
            else
            {
                objColor[i].SetActive(false);
            }
        }

        if(mbOpen)
        {
            objLock.SetActive(false);

            if(DataManager.miCurrentStage == 0)      // 첫 스테이지는 글씨색 검정
            {
                // The colour is never reset to any other value, so a reused button keeps black
                // text.
                txtLevel.color = Color.black;
            }

            // G.LEVEL_NAME is indexed by stage, then by level.
            txtLevel.text = G.LEVEL_NAME[DataManager.miCurrentStage, idxLevel];
            txtRecord.text = U.GetStringTime(miRecord);     // 레코드 타임 밀리세컨드로 변경
        }
        else
        {
            objLock.SetActive(true);                    // 자물쇠 표시
            txtLevel.text = string.Empty;               // 레벨 텍스트 표기 안함
            // Locked levels show a fixed 540000 ms time, which is 9 minutes.
            txtRecord.text = U.GetStringTime(540000);   // 레코드 타임 표시
        }

        int _currentStager = DataManager.miCurrentStage; //현재 스테이지
        int _currentTextLevel = idxLevel; //텍스트 레벨
        //스테이지가 2스테이지이고 & 텍스트 레벨이 25보다 크고 52보다 작으면(난이도표 참조)
        if (_currentStager == 1 && _currentTextLevel > 25 && _currentTextLevel < 52)
        {
            //-90도 회전해 세로로 표시
            txtLevel.rectTransform.rotation = Quaternion.Euler(0, 0, -90);
        }
        else
        {
            //그외 정상적으로 가로표기
            txtLevel.rectTransform.rotation = Quaternion.Euler(0, 0, 0);
        }  
    }
}
