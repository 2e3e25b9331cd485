// Stand-in for Battlehub SplineEditor's Battlehub.SplineEditor.ControlPointMode: how a spline keeps the handles
// around a knot. Only Free is used by the game: each control point moves on its own.
namespace Battlehub.SplineEditor
{
    public enum ControlPointMode
    {
        Free
    }
}
