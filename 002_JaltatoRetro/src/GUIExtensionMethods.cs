/*
 * Extension methods that animate an EvilGuiComponent's alpha or position through Easing tweens.
 * Each returns the tween so callers can chain on it.
 */
using UnityEngine;
using ZallaDex;

public static class GUIExtensionMethods 
{
    public static Easing appear(this EvilGuiComponent cmp, float time)
    {
        Color cl = cmp.getColor();
        cmp.setColor(new Color(cl.r, cl.g, cl.b, 0f));
        // Keeps the original RGB and eases only alpha. The callback returns early once the
        // component compares equal to null, such as after it is destroyed.
        return Easing.easeFloat(0f, 1f, time, EasingType.Linear).setOnEasingProgressFloat((Easing es,  float val)=>{
            if(cmp == null)
                return;

            Color nicl = new Color(cl.r, cl.g, cl.b, val);
            cmp.setColor(nicl);
        });

    }
    public static Easing disappear(this EvilGuiComponent cmp, float time)
    {
        if(cmp == null)
            return null;
           
        Color cl = cmp.getColor();
        cmp.setColor(new Color(cl.r, cl.g, cl.b, 1f));
        return Easing.easeFloat(1f, 0f, time, EasingType.Linear).setOnEasingProgressFloat((Easing es,  float val)=>{
            if(cmp == null)
                return;
            Color nicl = new Color(cl.r, cl.g, cl.b, val);
            cmp.setColor(nicl);
        });
    }


    /// <summary>
    /// Snaps the component to the start point, then eases it back to where it was, rounding each
    /// step to whole pixels.
    /// </summary>
    public static Easing moveFrom(this EvilGuiComponent cmp, float time, int fromx, int fromy)
    {
        int _x = cmp.x;
        int _y = cmp.y;
        cmp.x = fromx;
        cmp.y = fromy;
        return Easing.easeVector3(new Vector3(fromx, fromy, 0f), new Vector3(_x, _y, 0f),time, EasingType.InOutCubic).setOnEasingProgressVector3((Easing es,  Vector3 val)=>{
            if(cmp == null)
                return;
            cmp.x = Mathf.RoundToInt(val.x);
            cmp.y = Mathf.RoundToInt(val.y);
        });
    }

    /// <summary>
    /// Eases from the component's position at call time to the target.
    /// </summary>
    public static Easing moveTo(this EvilGuiComponent cmp, float time, int tox, int toy)
    {
        return Easing.easeVector3(new Vector3(cmp.x, cmp.y, 0f), new Vector3(tox, toy, 0f),time, EasingType.InOutCubic).setOnEasingProgressVector3((Easing es,  Vector3 val)=>{
            if(cmp == null)
                return;
            cmp.x = Mathf.RoundToInt(val.x);
            cmp.y = Mathf.RoundToInt(val.y);
        });
    }
}
