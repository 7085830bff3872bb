/*
 * Draws a gun upgrade panel and lets the player spend upgrade points on four gun stats kept in the
 * Model singleton. The constructor builds four RoundButtons that share one set of styles, plus one
 * row of UpgradePoint icons per stat: 10 icons each for rotation speed, fire rate and velocity,
 * and 6 for ammo. Each doGUI call first recomputes the whole layout in intSizes and then draws the
 * buttons with click callbacks. It then lays the icons out left to right inside the upgrades group
 * and finally syncs icon visibility to the model's levels. A click spends one point, raises one
 * stat below its cap and saves the model; once every stat is at its cap, gunToTheMax is set.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class UpgradeSystem
{
    public Texture2D upgradePoint;
    public Texture2D upgradePointDefault;
    public GUIStyle btn1Normal;
    public GUIStyle btn2Normal;
    public GUIStyle btn3Normal;
    public GUIStyle btn1Hover;
    public GUIStyle btn2Hover;
    public GUIStyle btn3Hover;
    public GUIStyle btn1Blocked;
    public GUIStyle btn2Blocked;
    public GUIStyle btn3Blocked;
    private Rect _menuMapRect;
    private Rect _upgradesRect;
    private Model model;
    /// <summary>
    /// Drawing cursors for the icon rows. doGUI moves their x one icon to the right after each
    /// icon, and intSizes resets them at the start of every call, so the rows do not drift across
    /// frames.
    /// </summary>
    private Rect _rotationLastPointRect;
    private Rect _fireRateLastPointRect;
    private Rect _velocityLastPointRect;
    private Rect _ammoLastPointRect;
    private Rect _rotationSpeedTextRect;
    private Rect _fireRateTextRect;
    private Rect _velocityTextRect;
    private Rect _ammoTextRect;
    private UnityScript.Lang.Array _rotationPoints;
    private UnityScript.Lang.Array _firePoints;
    private UnityScript.Lang.Array _velocityPoints;
    private UnityScript.Lang.Array _ammoPoints;
    private int _rotationSpeedUpgradeLvl;
    private int _fireRateSpeedUpgradeLvl;
    private int _velocitySpeedUpgradeLvl;
    private int _ammoUpgradeLvl;
    private GUIStyle btn1Current;
    private GUIStyle btn2Current;
    private GUIStyle btn3Current;
    private GUIStyle btn21Current;
    private GUIStyle btn22Current;
    private GUIStyle btn23Current;
    private GUIStyle btn31Current;
    private GUIStyle btn32Current;
    private GUIStyle btn33Current;
    private GUIStyle btn41Current;
    private GUIStyle btn42Current;
    private GUIStyle btn43Current;
    private Rect _rotationSpeedButtonRect;
    private Rect _fireRateButtonRect;
    private Rect _velocityButtonRect;
    private Rect _ammoButtonRect;
    private RoundButton rotationSpeedButton;
    private RoundButton fireRateButton;
    private RoundButton velocityButton;
    private RoundButton ammoButton;
    /// <summary>
    /// Wraps a parameterless Action as a Boo ICallable so that handler methods can be passed to
    /// RoundButton.doGUI. Call ignores its arguments and always returns null.
    /// </summary>
    private class CallableAction : Boo.Lang.ICallable
    {
        private readonly Action _action;
        public CallableAction(Action action)
        {
            _action = action;
        }
        public object Call(object[] args)
        {
            _action();
            return null;
        }
    }
    public virtual void doGUI()
    {
        // The model is fetched again on every GUI pass, so the click handlers and
        // refreshUpgradesPoints work on the current singleton instance.
        model = Model.getInstance();
        intSizes();
        rotationSpeedButton.doGUI(_upgradesRect, _rotationSpeedButtonRect, Texts.playMenuRotationSpeed, new CallableAction(onRotationSpeedClick));
        fireRateButton.doGUI(_upgradesRect, _fireRateButtonRect, Texts.playMenuFireRate, new CallableAction(onFireRateClick));
        velocityButton.doGUI(_upgradesRect, _velocityButtonRect, Texts.playMenuVelocity, new CallableAction(onVelocityClick));
        ammoButton.doGUI(_upgradesRect, _ammoButtonRect, Texts.playMenuAmmo, new CallableAction(onAmmoClick));
        // Icon rects are relative to the upgrades group origin, because the cursors start from the
        // button rects, which are also in panel coordinates.
        GUI.BeginGroup(_upgradesRect);
        // Ten columns cover the three 10-level stats, and the `i < 6` guard stops the ammo row at
        // its 6 icons.
        for (int i = 0; i < 10; i++)
        {
            ((UpgradePoint)_rotationPoints[i]).doGUI(new Rect(_rotationLastPointRect.x, _rotationLastPointRect.y, _rotationLastPointRect.width, _rotationLastPointRect.height));
            // Moving by exactly one icon width puts icons edge to edge. With num3 = 1 the rotation
            // icons sit at x, x+22, …, x+198.
            _rotationLastPointRect.x = _rotationLastPointRect.x + _rotationLastPointRect.width;
            ((UpgradePoint)_firePoints[i]).doGUI(new Rect(_fireRateLastPointRect.x, _fireRateLastPointRect.y, _fireRateLastPointRect.width, _fireRateLastPointRect.height));
            _fireRateLastPointRect.x = _fireRateLastPointRect.x + _fireRateLastPointRect.width;
            ((UpgradePoint)_velocityPoints[i]).doGUI(new Rect(_velocityLastPointRect.x, _velocityLastPointRect.y, _velocityLastPointRect.width, _velocityLastPointRect.height));
            _velocityLastPointRect.x = _velocityLastPointRect.x + _velocityLastPointRect.width;
            if (i < 6)
            {
                ((UpgradePoint)_ammoPoints[i]).doGUI(new Rect(_ammoLastPointRect.x, _ammoLastPointRect.y, _ammoLastPointRect.width, _ammoLastPointRect.height));
                _ammoLastPointRect.x = _ammoLastPointRect.x + _ammoLastPointRect.width;
            }
        }
        // Visibility is updated after this frame's icons are drawn, so a level change shows up on
        // the next GUI pass.
        refreshUpgradesPoints();
        GUI.EndGroup();
    }
    private void intSizes()
    {
        // The scale factor fits a 230×315 design box into 0.46875 of the screen width and 0.854 of
        // its height, and keeps the smaller ratio to preserve aspect. At 1024×768: num = 480/230 ≈
        // 2.087, num2 = 656/315 ≈ 2.083, num3 ≈ 2.083.
        float num = 0.46875f * (float)Screen.width / 230f;
        float num2 = 0.8541667f * (float)Screen.height / 315f;
        float num3 = Mathf.Min(num, num2);
        // The menu map is the scaled box, centered in a region that starts at 0.0625 of the width
        // and 0.1458 of the height. At 1024×768 this gives width ≈ 479 and height 656, with x = 64
        // + (448 − 479)/2 ≈ 48.5 and y = 112 + (544 − 656)/2 = 56.
        _menuMapRect = new Rect(0.0625f * (float)Screen.width + (0.4375f * (float)Screen.width - 230f * num3) / 2, 0.14583333f * (float)Screen.height + (0.7083333f * (float)Screen.height - 315f * num3) / 2, 230f * num3, 315f * num3);
        // The upgrades panel starts 70 px left of the map's right edge, so the two overlap. Its
        // width runs from the map's right edge to the screen width, plus a margin based on the
        // screen height and 10 px.
        _upgradesRect = new Rect(_menuMapRect.x + _menuMapRect.width - 70f, 0.03125f * (float)Screen.height, (float)Screen.width - _menuMapRect.x - _menuMapRect.width + 0.0078125f * (float)Screen.height + 10f, 0.7708333f * (float)Screen.height);
        // Each button's x centers a span of 0.296875 screen widths inside the panel. The four rows
        // go down the screen in steps of about 0.146 of its height, while the button size follows
        // the scale factor.
        _rotationSpeedButtonRect = new Rect((_upgradesRect.width - 0.296875f * (float)Screen.width) / 2, 0.16666667f * (float)Screen.height, 230f * num3, 20f * num3);
        _fireRateButtonRect = new Rect((_upgradesRect.width - 0.296875f * (float)Screen.width) / 2, 0.3125f * (float)Screen.height, 230f * num3, 20f * num3);
        _velocityButtonRect = new Rect((_upgradesRect.width - 0.296875f * (float)Screen.width) / 2, 0.45833334f * (float)Screen.height, 230f * num3, 20f * num3);
        _ammoButtonRect = new Rect((_upgradesRect.width - 0.296875f * (float)Screen.width) / 2, 0.6041667f * (float)Screen.height, 230f * num3, 20f * num3);
        _rotationSpeedTextRect = new Rect(0.46875f * (float)Screen.width, 0.5f * (float)Screen.height, 0.15625f * (float)Screen.width, 0.041666668f * (float)Screen.height);
        _fireRateTextRect = new Rect(0.46875f * (float)Screen.width, 0.6041667f * (float)Screen.height, 0.078125f * (float)Screen.width, 0.041666668f * (float)Screen.height);
        _velocityTextRect = new Rect(0.46875f * (float)Screen.width, 0.7083333f * (float)Screen.height, 0.078125f * (float)Screen.width, 0.041666668f * (float)Screen.height);
        _ammoTextRect = new Rect(0.46875f * (float)Screen.width, 0.8125f * (float)Screen.height, 0.078125f * (float)Screen.width, 0.041666668f * (float)Screen.height);
        // The first icon of each row sits just below its button, 0.048 of the screen height lower,
        // and is a square 22 units wide after scaling.
        _rotationLastPointRect = new Rect(_rotationSpeedButtonRect.x, _rotationSpeedButtonRect.y + 0.047916666f * (float)Screen.height, 22f * num3, 22f * num3);
        _fireRateLastPointRect = new Rect(_fireRateButtonRect.x, _fireRateButtonRect.y + 0.047916666f * (float)Screen.height, 22f * num3, 22f * num3);
        _velocityLastPointRect = new Rect(_velocityButtonRect.x, _velocityButtonRect.y + 0.047916666f * (float)Screen.height, 22f * num3, 22f * num3);
        _ammoLastPointRect = new Rect(_ammoButtonRect.x, _ammoButtonRect.y + 0.047916666f * (float)Screen.height, 22f * num3, 22f * num3);
    }
    /// <summary>
    /// Each stat level must stay within 0..10 (0..6 for ammo), because it indexes the icon lists
    /// directly. The click handlers' caps keep it there. Level 0 hides every icon, and a full level
    /// leaves the second loop empty.
    /// </summary>
    private void refreshUpgradesPoints()
    {
        // Icons with an index below the level are shown. The next loop starts at the level and
        // hides the rest, so a level of 4 shows icons 0–3 and hides 4–9.
        for (int i = 0; (float)i < model.gunRotationSpeed; i++)
            ((UpgradePoint)_rotationPoints[i]).makeVisible();
        for (int i = (int)model.gunRotationSpeed; i < 10; i++)
            ((UpgradePoint)_rotationPoints[i]).makeInvisible();
        for (int i = 0; (float)i < model.gunFireRate; i++)
            ((UpgradePoint)_firePoints[i]).makeVisible();
        for (int i = (int)model.gunFireRate; i < 10; i++)
            ((UpgradePoint)_firePoints[i]).makeInvisible();
        for (int i = 0; (float)i < model.gunVelocity; i++)
            ((UpgradePoint)_velocityPoints[i]).makeVisible();
        for (int i = (int)model.gunVelocity; i < 10; i++)
            ((UpgradePoint)_velocityPoints[i]).makeInvisible();
        for (int i = 0; (float)i < model.gunAmmo; i++)
            ((UpgradePoint)_ammoPoints[i]).makeVisible();
        for (int i = (int)model.gunAmmo; i < 6; i++)
            ((UpgradePoint)_ammoPoints[i]).makeInvisible();
    }
    public virtual void onRotationSpeedClick()
    {
        // Nothing happens without a spare point, and not even the maxed check runs.
        if (!(model.updatePoints <= 0))
        {
            // With a point available but the stat already at 10, no point is spent. The maxed
            // check below still runs.
            if (!(model.gunRotationSpeed >= 10))
            {
                model.updatePoints -= 1;
                model.gunRotationSpeed += 1;
                // The model is saved straight after each purchase, which happens before
                // gunToTheMax may be set below. That flag is only written to storage by a later
                // save.
                OnApplicationQuit();
            }
            // The caps here must match the purchase caps and icon counts: 10, 10, 10 and 6 for
            // ammo. The flag is only ever set here and never cleared.
            if (model.gunRotationSpeed == 10 && model.gunFireRate == 10 && model.gunVelocity == 10 && model.gunAmmo == 6)
                model.gunToTheMax = true;
        }
    }
    public virtual void onFireRateClick()
    {
        if (!(model.updatePoints <= 0))
        {
            if (!(model.gunFireRate >= 10))
            {
                model.updatePoints -= 1;
                model.gunFireRate += 1;
                OnApplicationQuit();
            }
            if (model.gunRotationSpeed == 10 && model.gunFireRate == 10 && model.gunVelocity == 10 && model.gunAmmo == 6)
                model.gunToTheMax = true;
        }
    }
    public virtual void onAmmoClick()
    {
        if (!(model.updatePoints <= 0))
        {
            // Ammo is capped at 6, to match the 6 ammo icons.
            if (!(model.gunAmmo >= 6))
            {
                model.updatePoints -= 1;
                model.gunAmmo += 1;
                OnApplicationQuit();
            }
            if (model.gunRotationSpeed == 10 && model.gunFireRate == 10 && model.gunVelocity == 10 && model.gunAmmo == 6)
                model.gunToTheMax = true;
        }
    }
    public virtual void onVelocityClick()
    {
        if (!(model.updatePoints <= 0))
        {
            if (!(model.gunVelocity >= 10))
            {
                model.updatePoints -= 1;
                model.gunVelocity += 1;
                OnApplicationQuit();
            }
            if (model.gunRotationSpeed == 10 && model.gunFireRate == 10 && model.gunVelocity == 10 && model.gunAmmo == 6)
                model.gunToTheMax = true;
        }
    }
    /// <summary>
    /// Saves the model, and all four click handlers call it after each purchase. On Android and
    /// iPhone it writes model.xml under persistentDataPath; on every other platform it calls
    /// SaveWeb.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            model.Save(System.IO.Path.Combine(Application.persistentDataPath, "model.xml"));
        }
        else
        {
            model.SaveWeb();
        }
    }
    public UpgradeSystem(GUIStyle p1Normal, GUIStyle p2Normal, GUIStyle p3Normal, GUIStyle p1Hover, GUIStyle p2Hover, GUIStyle p3Hover, GUIStyle p1Disabled, GUIStyle p2Disabled, GUIStyle p3Disabled, Texture2D upgradePoint, Texture2D upgradePointDefault)
    {
        // These new styles are replaced below by the parameters. All four buttons then share the
        // same nine style objects by reference.
        btn1Normal = new GUIStyle();
        btn2Normal = new GUIStyle();
        btn3Normal = new GUIStyle();
        btn1Hover = new GUIStyle();
        btn2Hover = new GUIStyle();
        btn3Hover = new GUIStyle();
        btn1Blocked = new GUIStyle();
        btn2Blocked = new GUIStyle();
        btn3Blocked = new GUIStyle();
        _rotationPoints = new UnityScript.Lang.Array();
        _firePoints = new UnityScript.Lang.Array();
        _velocityPoints = new UnityScript.Lang.Array();
        _ammoPoints = new UnityScript.Lang.Array();
        btn1Current = new GUIStyle();
        btn2Current = new GUIStyle();
        btn3Current = new GUIStyle();
        btn21Current = new GUIStyle();
        btn22Current = new GUIStyle();
        btn23Current = new GUIStyle();
        btn31Current = new GUIStyle();
        btn32Current = new GUIStyle();
        btn33Current = new GUIStyle();
        btn41Current = new GUIStyle();
        btn42Current = new GUIStyle();
        btn43Current = new GUIStyle();
        btn1Normal = p1Normal;
        btn2Normal = p2Normal;
        btn3Normal = p3Normal;
        btn1Hover = p1Hover;
        btn2Hover = p2Hover;
        btn3Hover = p3Hover;
        btn1Blocked = p1Disabled;
        btn2Blocked = p2Disabled;
        btn3Blocked = p3Disabled;
        // Fetched here so the handlers have a model even before the first doGUI call.
        model = Model.getInstance();
        rotationSpeedButton = new RoundButton(btn1Normal, btn2Normal, btn3Normal, btn1Hover, btn2Hover, btn3Hover, btn1Blocked, btn2Blocked, btn3Blocked);
        fireRateButton = new RoundButton(btn1Normal, btn2Normal, btn3Normal, btn1Hover, btn2Hover, btn3Hover, btn1Blocked, btn2Blocked, btn3Blocked);
        velocityButton = new RoundButton(btn1Normal, btn2Normal, btn3Normal, btn1Hover, btn2Hover, btn3Hover, btn1Blocked, btn2Blocked, btn3Blocked);
        ammoButton = new RoundButton(btn1Normal, btn2Normal, btn3Normal, btn1Hover, btn2Hover, btn3Hover, btn1Blocked, btn2Blocked, btn3Blocked);
        // Fills the icon lists by index from 0 upward, making 10 entries for rotation, fire rate
        // and velocity and 6 for ammo. Every icon gets the same pair of textures.
        int num = 0;
        while (num < 10)
        {
            _rotationPoints[num] = new UpgradePoint(upgradePoint, upgradePointDefault);
            _firePoints[num] = new UpgradePoint(upgradePoint, upgradePointDefault);
            _velocityPoints[num] = new UpgradePoint(upgradePoint, upgradePointDefault);
            if (num < 6)
                _ammoPoints[num] = new UpgradePoint(upgradePoint, upgradePointDefault);
            num = num + 1;
        }
    }
}
