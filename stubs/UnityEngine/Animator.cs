// Stand-in for UnityEngine's Animator (the engine can't be had): plain; it animates nothing and
// keeps where its state was last told to play from.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the normalised time of the last Play (NaN before any).</summary>
        public float playedFrom { get; private set; } = float.NaN;

        /// <summary>Plays the state (0: the current one) of the layer (-1: any) from the normalised time.</summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            playedFrom = normalizedTime;
        }
    }
}
