/*
 * Grows two cutscene bars, one at the top and one at the bottom, along a curve. Launch resets the
 * bars and sets the duration, and Update then animates them each frame. The static instance is set
 * in Start.
 */
using UnityEngine;

public class CutscenesBars : MonoBehaviour
{
    public static CutscenesBars instance;

    public Cutscene.BarsProps BarsProp;
    
    float t;
    float TotalT;
    bool appearing;

    void Start() 
	{
        instance = this;
	}

	public void Launch (bool _appearing, float newTotalT = -1)
	{
        // When no run is active, both bars go back to zero height; a run already in progress keeps
        // its current height.
        if(!appearing)
        {
            BarsProp.BarUp.rectTransform.sizeDelta = new Vector2(BarsProp.BarUp.rectTransform.sizeDelta.x, 0);
            BarsProp.BarDown.rectTransform.sizeDelta = new Vector2(BarsProp.BarDown.rectTransform.sizeDelta.x, 0);
        }
        appearing = _appearing;
        // A zero or negative value, such as the default -1, falls back to BarsApperTime.
        TotalT = newTotalT > 0 ? newTotalT : BarsProp.BarsApperTime;
        t = 0;
	}

    void Update()
    {
        if (!appearing) return;

        if (t >= TotalT)
        {
            appearing = false;
            return;
        }

        // Unscaled time lets the bars keep animating when Time.timeScale is zero.
        t += Time.unscaledDeltaTime;

        // The curve value is scaled to a tenth of the screen height, so a value of 1 on a
        // 1080-pixel screen gives 108.
        BarsProp.BarUp.rectTransform.sizeDelta = new Vector2(BarsProp.BarUp.rectTransform.sizeDelta.x, BarsProp.BarsCurve.Evaluate(t / TotalT) * Screen.height / 10);
        BarsProp.BarDown.rectTransform.sizeDelta = new Vector2(BarsProp.BarDown.rectTransform.sizeDelta.x, BarsProp.BarsCurve.Evaluate(t / TotalT) * Screen.height / 10);
    }
}
