/*
 * Abstract base whose subclasses turn a track type and its parameters into text.
 */
namespace LorveRel.Api
{
    public abstract class LorveRelApplication
    {
        public abstract string GetTrackText(int type, string[] parameters);
    }
}
