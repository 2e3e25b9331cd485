/// <summary>
/// The recycling scroll list of the clan board: UILoopScrollView bound to clan rank rows.
/// </summary>
public class UIRankClanLoopScrollView : UILoopScrollView<Struct.ClansRankInfo, UIRankClanItemView>
{
}
