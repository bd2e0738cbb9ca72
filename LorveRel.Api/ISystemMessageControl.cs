/*
 * Declares one setup call that takes a message id and string parameters.
 */
namespace LorveRel.Api
{
    public interface ISystemMessageControl
    {
        void Initialize(int messageId, string[] parameters);
    }
}
