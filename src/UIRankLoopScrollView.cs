/// <summary>
/// The recycling scroll list of the player boards: UILoopScrollView bound to rank rows.
/// </summary>
public class UIRankLoopScrollView : UILoopScrollView<Struct.RankInfo, UIRankItemView>
{
}
