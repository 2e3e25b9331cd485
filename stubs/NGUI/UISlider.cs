// Stand-in for NGUI's UISlider (NGUI is not served here): a progress bar the player can move; its value and onChange
// are the bar's. A host moves it by setting value.
public class UISlider : UIProgressBar
{
}
