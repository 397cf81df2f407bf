/*
 * Animates an NGUI UISlider toward a target value with a repeating Invoke. Every repeatRate
 * seconds the value grows by step, wrapping to 0 after each full bar until playNums full bars have
 * passed, then stopping at overflow. Disabling the component cancels the animation and snaps to
 * the target.
 */
using UnityEngine;

public class SliderRoll : MonoBehaviour
{
    private int playNums;
    
    private float overflow;
    private UISlider mUIslider;
    public float repeatRate { get; set; }
    public float step { get; set; }
    private void Awake()
    {
        // Defaults are applied in Awake, so values set on these properties before Awake runs are
        // replaced.
        repeatRate = 0.05f;
        step = 0.1f;

        if (mUIslider == null)
        {
            mUIslider = gameObject.GetComponent<UISlider>();
        }
    }

    /// <summary>
    /// nums is the number of full fills before the final fill. Without isPlay the bar jumps
    /// straight to overflow, which is stored as the final value.
    /// </summary>
    public void Play(int nums, float overflow, bool isPlay = false)
    {


        if (isPlay)
        {
            // The animation starts from the slider's current value. For example, with nums 1,
            // overflow 0.3 and the defaults, the bar fills to 1, resets to 0, then climbs 0.1, 0.2
            // and 0.3 and stops.
            this.playNums = nums;
            this.overflow = overflow;
            InvokeRepeating("OnSecondFunction", 0f, repeatRate);
        }
        else
        {
            this.overflow = overflow;
            mUIslider.value = overflow;
        }




    }

    /// <summary>
    /// 直接表现进度条
    /// </summary>
    public void OverPlay()
    {
        if (mUIslider != null)
        {
            mUIslider.value = overflow;
        }
    }

    private void OnSecondFunction()
    {
        if (mUIslider != null)
        {

            if (playNums > 0)
            {
                if (mUIslider.value < 1)
                {
                    mUIslider.value += step;
                }
                else
                {
                    playNums--;
                    mUIslider.value = 0;
                }
            }
            else
            {
                if (mUIslider.value >= overflow)
                {
                    CancelInvoke("OnSecondFunction");
                    OverPlay();
                }
                else
                {
                    mUIslider.value = Mathf.Min(mUIslider.value + step, overflow);
                }
            }
        }
    }

    private void OnDisable()
    {
        CancelInvoke("OnSecondFunction");
        OverPlay();
    }

    public void onDestroy()
    {
         mUIslider = null;
    }
}
