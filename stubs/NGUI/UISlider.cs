// Stand-in for NGUI's UISlider: a progress bar the player drags (see UIProgressBar). Nothing is drawn.
public class UISlider : UIProgressBar
{
}
