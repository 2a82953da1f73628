/*
 * Static color helpers: build a Color from 0–255 channels, blend across several colors with one
 * 0–1 parameter, and map object class tiers to fixed colors.
 */
using UnityEngine;


public static class myColor
{
    private const float multiple = 1f / 255f;

    /// <summary>
    /// Each channel is scaled into 0–1. For example, (255, 128, 0) gives about (1, 0.502, 0, 1),
    /// and alpha defaults to opaque.
    /// </summary>
    public static Color GetColor(int r, int g, int b, int a = 255)
    {
        return new Color(r * multiple, g * multiple, b * multiple, a * multiple);
    }

    /// <summary>
    /// After clamping t, the 0–1 range is split into cols − 1 equal segments. index picks the
    /// segment and ratio is the position within it. For example, with 3 colors and t = 0.75,
    /// splitSize is 0.5, index is 1 and ratio is 0.5, giving halfway between the second and third
    /// colors.
    /// </summary>
    public static Color LerpArray(float t, params Color[] colorArr)
    {
        var cols = colorArr.Length;

        t = Mathf.Clamp01(t);

        Color returnColor = Color.white;

        if (cols >= 2)
        {
            float splitSize = 1.0f / (cols-1);
            float mod = t % splitSize;
            float ratio =  mod / splitSize;
            int index = 0;
            
            if (t > 0 && t < 1)
            {
                index = (int)(t / splitSize); 
            }
            else
            { 
                // The endpoints return the first or last color directly, without blending.
                if (t >= 1)
                {
                    return colorArr[cols - 1];
                }

                if (t <= 0)
                {
                    return colorArr[0];
                }
            }


            if (index + 1 < cols && index>= 0)
                returnColor = Color.Lerp(colorArr[index], colorArr[index+1], ratio);

            return returnColor;
        }
        
        
        
        // With fewer than two colors, this logs a message and returns white.
        Debug.Log("카나라즈!! 2개 이상의 컬러배열");

        return Color.white;
    }

    public static Color GetObjectTierColor(EObjectClass tier)
    {
        switch (tier)
        {
            case EObjectClass.C:
                return new Color(0.756f, 0.756f, 0.756f);
            case EObjectClass.B:
                return new Color(0.388f, 0.521f, 0.388f);
            case EObjectClass.A:
                return new Color(0.596f, 0.560f, 0.415f);
            case EObjectClass.S:
                return new Color(0.611f, 0.380f, 0.380f);
            default:
                return Color.white;
        }
    }
}
