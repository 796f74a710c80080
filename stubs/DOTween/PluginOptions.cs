// Stand-in for DOTween's DG.Tweening.Plugins.Options namespace, which a script imports (the
// scripts use none of its option types; this one keeps the namespace present).
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
        public bool snapping;
    }
}
