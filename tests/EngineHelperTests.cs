using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises engine helpers against the simulated time advanced by Run. Covered are timerManager's
/// one-shot, repeating and cancelled timers, and the CFX scripts that destroy, deactivate, rotate
/// or move their objects. Also covered are the thread fix that restarts particle systems, the click
/// effect placed on Canvas_ui, langChange's per-language texts and the IsSameOrSubclassOf
/// extension.
/// </summary>
public class EngineHelperTests : GameTest
{
    [Fact]
    public void TimersFireOnceRepeatOrNotAtAll()
    {
        List<string> fired = new List<string>();
        timerManager timers = timerManager.GetInstance();
        timers.addTimer(0.5f, (id, data) => fired.Add("once " + data), "a");
        // Worked trace: the repeat fires at 0.2, 0.5 and 0.8 s and the one-shot at 0.5 s. After
        // 0.45 s only one repeat is recorded, and after 0.85 s there are four entries, with the
        // one-shot listed ahead of the repeat that falls at the same 0.5 s.
        int repeat = timers.addTimer(0.2f, 0.3f, (id, data) => fired.Add("repeat"));
        int cancelled = timers.addTimer(0.1f, (id, data) => fired.Add("cancelled"));
        timers.cancelTimer(cancelled);
        Run(0.45f);
        Assert.Equal(new[] { "repeat" }, fired);
        Run(0.4f);
        Assert.Equal(new[] { "repeat", "once a", "repeat", "repeat" }, fired);
        // Once cancelled, a further full second adds no entries.
        timers.cancelTimer(repeat);
        Run(1f);
        Assert.Equal(4, fired.Count);
    }

    [Fact]
    public void EffectsMoveTurnAndRemoveThemselves()
    {
        GameObject burst = Make("burst", null, typeof(CFX_AutoDestructShuriken));
        GameObject pooled = Make("pooled");
        // The object is inactive while the component is added and flagged, so the flag is already
        // set when the object is enabled.
        pooled.SetActive(false);
        pooled.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        pooled.SetActive(true);
        GameObject holder = Make("holder", null, typeof(CFX_AutodestructWhenNoChildren));
        GameObject child = Make("child", holder.transform);
        GameObject effect = Make("effect", null, typeof(clickEffect));
        GameObject target = Make("target");
        Make("timer", null, typeof(aotoDestory)).GetComponent<aotoDestory>().destoryGo = target;
        Make("timer2", null, typeof(aotoDestory)).GetComponent<aotoDestory>().time = 5;
        bool called = false;
        Make("anim", null, typeof(animCB)).GetComponent<animCB>().cb = () => called = true;
        Run(1.2f);
        // At 1.2 s aotoDestory's default time has removed target and the click effect is gone,
        // while burst and pooled are still there.
        Assert.True(burst != null && holder != null && target == null);
        Assert.True(effect == null);
        Assert.True(pooled.activeSelf);
        // By 2.6 s burst has been destroyed, while pooled, flagged OnlyDeactivate, is only
        // switched off.
        Run(1.4f);
        Assert.True(burst == null);
        Assert.False(pooled == null || pooled.activeSelf);
        // holder is removed once its last child is destroyed.
        Object.Destroy(child);
        Object.Destroy(GameObject.Find("anim"));
        Run(0.1f);
        Assert.True(holder == null && called);

        GameObject spinner = Make("spinner", null, typeof(CFX_AutoRotate));
        spinner.GetComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
        GameObject center = Make("center");
        center.transform.position = new Vector3(1, 0, 0);
        GameObject orbit = Make("orbit", null, typeof(CFX_Demo_RotateCamera));
        orbit.GetComponent<CFX_Demo_RotateCamera>().rotationCenter = center.transform;
        orbit.GetComponent<CFX_Demo_RotateCamera>().speed = 90;
        GameObject mover = Make("mover");
        mover.SetActive(false);
        CFX_Demo_Translate translate = mover.AddComponent<CFX_Demo_Translate>();
        translate.rotation = Vector3.zero;
        translate.axis = new Vector3(1, 0, 0);
        translate.speed = 2;
        mover.SetActive(true);
        Run(1f);
        // One second at 90 degrees per second about z gives 90. A quarter turn about the centre at
        // x = 1 takes the orbit from the origin to (1, 0, 1). Two units per second along x gives x
        // = 2.
        Assert.Equal(90, spinner.transform.localEulerAngles.z, 1);
        Assert.Equal(1, orbit.transform.position.x, 1);
        Assert.Equal(1, orbit.transform.position.z, 1);
        Assert.Equal(2, mover.transform.position.x, 1);

        CFX_InspectorHelp help = Make("help", null, typeof(CFX_InspectorHelp)).GetComponent<CFX_InspectorHelp>();
        help.Locked = true;
        help.SendMessage("Unlock");
        Assert.False(help.Locked);
    }

    [Fact]
    public void ThreadFixRestartsItsParticlesAndClicksLeaveOneEffect()
    {
        GameObject fx = Make("fx");
        fx.SetActive(false);
        ParticleSystem ps = fx.AddComponent<ParticleSystem>();
        ps.loop = true;
        ParticleSystem inner = Make("inner", fx.transform).AddComponent<ParticleSystem>();
        inner.startLifetime = 5;
        fx.AddComponent<CFX_ShurikenThreadFix>();
        fx.SetActive(true);
        // Right after activation the looping system is not alive; one 0.1 s step later the fix has
        // it and its child system running.
        Assert.False(ps.IsAlive());
        Run(0.1f);
        Assert.True(ps.IsAlive(false) && inner.IsAlive(false));

        GameObject effect = Prefab("Prefabs/public/clickEffect");
        effect.AddComponent<clickEffect>();
        GameObject.Find("Canvas_ui").transform.position = new Vector3(100, 50, 0);
        GameObject clicker = Make("clicker", null, typeof(sc_clickEffivt));
        Run(0.1f);
        Input.mousePosition = new Vector3(130, 70, 0);
        clicker.SendMessage("OnMouseDown");
        clicker.SendMessage("OnMouseDown");
        Transform canvas = GameObject.Find("Canvas_ui").transform;
        // After two clicks Canvas_ui holds Root and a single effect, placed at the mouse position
        // minus the canvas position: (130, 70) − (100, 50) = (30, 20).
        Assert.Equal(2, canvas.childCount);
        Assert.Equal(new Vector3(30, 20, 0), canvas.GetChild(1).localPosition);
        Run(1.1f);
        // After 1.1 s the effect has removed itself and only Root is left.
        Assert.Equal(1, canvas.childCount);
    }

    [Fact]
    public void TextsFollowTheLanguageAndTypesAreChecked()
    {
        Assert.Equal("You have to get through the last level", langChange.text1());
        Assert.Equal("Each tips can be unlocked with 5 gold coins", langChange.GetEachTipsText());
        Assert.Equal("Review game", langChange.PJToGetCoins());
        // Language switches the UI culture, and the same langChange calls then return that
        // language's text.
        Language("zh-Hant");
        Assert.Equal("必須先打通上一關", langChange.text1());
        Assert.Equal("給個好評", langChange.GetFreeGoldPJText());
        Assert.Equal("所有关卡", langChange.GetstoreDetil2());
        Language("ru-RU");
        Assert.Equal("5 золото отпереть один подсказка", langChange.GetEachTipsText());
        Language("ja-JP");
        Assert.Equal("現在のステージ", langChange.GetstoreDetil_curLevel());
        Assert.Equal("30個の金貨", langChange.GetstoreDetil1());

        Component text = Make("t", null, typeof(Text)).GetComponent<Text>();
        Assert.True(text.IsSameOrSubclassOf<Graphic>());
        Assert.False(text.IsSameOrSubclassOf<Button>());
        // A null component gives false rather than throwing.
        Assert.False(((Component)null).IsSameOrSubclassOf<Text>());
    }
}
