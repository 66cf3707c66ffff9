/*
 * Runs the popup shown when a level is cleared. On enable it stores the finish time, then moves
 * the current level to the next one, or, after the stage's last level, keeps the level and flags a
 * return to the stage menu. It then redraws the bricks and fills in the texts. The buttons load
 * the next scene, and Retry first restores the stage and level saved on enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopClear : MonoBehaviour {

  public Text txtCelebrate;
  public GameObject objBest;
  public Text txtRecord;
  public Text txtLevel;

  /// <summary>
  /// Set only when the cleared level was the last of its stage; the Next button then goes to the
  /// Stage scene instead of Game.
  /// </summary>
  private bool mbGoToStage;
  /// <summary>
  /// Stage and level as they were when the level was cleared, kept for BtnRetry because OnEnable
  /// has already advanced the level.
  /// </summary>
  private int  tempCurrentLevel, tempCurrentStage;
  private int  miRecord;
    
  private void OnEnable() {
    SoundManager.Instance.PlayButton();
        
    tempCurrentStage = DataManager.miCurrentStage;
    tempCurrentLevel = DataManager.miCurrentLevel;

    miRecord=Game.instance.GetRecord();
    DataManager.Instance.UpdateRecord( miRecord);

    DataManager.miCurrentLevel++;
    // With 20 levels in the stage, clearing index 19 gives 20 >= 20, so the level goes back to 19.
    if( DataManager.miCurrentLevel >= G.COUNT_PER_STAGE[DataManager.miCurrentStage]) {
      DataManager.miCurrentLevel = tempCurrentLevel;
      mbGoToStage = true;
    }

    Game.instance.RedrawBricks();

    SetText();
  }

  private void SetText() {
    txtCelebrate.text = TransLoader.Instance().GetRandomSuccess();
    txtLevel.text = "NEXT : "+G.STAGE_NAME[DataManager.miCurrentStage] +" - "+G.LEVEL_NAME[DataManager.miCurrentStage, DataManager.miCurrentLevel];

    // The record is in milliseconds, so 83456 is shown as 1:23.456.
    int miMS=miRecord%1000;
    int miSecond=miRecord/1000%60;
    int miMinute=miRecord/1000/60;

    // The badge shows only for a strictly lower time than miCurrentBest, read after UpdateRecord
    // has run.
    if( miRecord < DataManager.miCurrentBest) {
      objBest.SetActive( true);
    } else {
      objBest.SetActive( false);
    }
    txtRecord.text = string.Format("{0}:{1:D2}.{2:D3}", miMinute, miSecond, miMS);
  }

  public void BtnPlayNext() {
    SoundManager.Instance.PlayButton();

    Time.timeScale = 1;

    if( mbGoToStage) {
      CheckAdShow();
      SceneManager.LoadScene("Stage");
      return;
    }

    // Until a review is recorded, the Review scene replaces Game when the next level index is 3 or
    // a multiple of 10.
    if( !DataManager.mbReviewed) {
      if( DataManager.miCurrentLevel == 3 || DataManager.miCurrentLevel % 10 == 0) {
        SceneManager.LoadScene("Review");
        return;
      }
    }

    CheckAdShow();
    SceneManager.LoadScene("Game");
  }

  public void BtnRetry() {
    SoundManager.Instance.PlayButton();

    Time.timeScale = 1f;
    DataManager.miCurrentStage = tempCurrentStage;
    DataManager.miCurrentLevel = tempCurrentLevel;
    CheckAdShow();
    SceneManager.LoadScene("Game");
  }

  void CheckAdShow() {
    // An ad is shown only when the play count is a multiple of the frequency.
    if( DataManager.miPlayCount % ADInfo.Instance.miFrequency == 0) {
      ADInfo.Instance.Show();
    }
  }

  public void BtnLeaderBoard() {
    SoundManager.Instance.PlayButton();
    MyGoogle.Instance.OpenLeaderBoard();
  }

  public void BtnRate() {
    SoundManager.Instance.PlayButton();
    Application.OpenURL("market://details?id=com.talmefen.brickbreaker_classic");
  }

  public void BtnShare() {
    SoundManager.Instance.PlayButton();
    UModule.instance.SendShare("Brick Breaker Classic", TransLoader.Instance().GetStringAtIndex(11) + " https://play.google.com/store/apps/details?id=com.talmefen.brickbreaker_classic");
  }

  public void BtnMore() {
    SoundManager.Instance.PlayButton();
    Application.OpenURL("market://search?q=pub:TalmeFen");
  }

  public void BtnMain() {
    SoundManager.Instance.PlayButton();
    Time.timeScale = 1f;
    CheckAdShow();
    SceneManager.LoadScene("Stage");
  }

}
