// Stand-in for NGUI's UISlider: a progress bar that the player drags; its value is kept by UIProgressBar.
public class UISlider : UIProgressBar
{
}
