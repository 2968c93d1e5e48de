// Stand-in for DOTween (tween library): the ease curves, loop types, rotate modes, log setting and
// callback delegate the game names.
namespace DG.Tweening
{
    /// <summary>The ease curves the game asks for; a tween eases OutQuad unless told otherwise.</summary>
    public enum Ease
    {
        OutSine,
        OutQuad,
        OutCubic,
        OutQuart,
        OutQuint,
        OutExpo,
        OutCirc,
        OutBack
    }

    /// <summary>Restart plays each loop from the start again; Yoyo plays every other loop backwards.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>Fast takes the shortest route to the end angles, never more than half a turn;
    /// FastBeyond360 turns through every degree to them.</summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public delegate void TweenCallback();
}
