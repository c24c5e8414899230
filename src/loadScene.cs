/*
 * Each enable schedules a 0.1-second timer, after which onOpen runs and gameSceneManager shows the
 * panel named sceneName.
 */
using UnityEngine;

public class loadScene : baseGuizi
{

  public string sceneName;



  void OnEnable()
  {
    base.OnEnable();
    timerManager.GetInstance().addTimer(0.1f, over);
  }
  void over(int id, object obj)
  {
    onOpen();
    gameSceneManager.instance.showPanel(sceneName, true, true);
  }


}
