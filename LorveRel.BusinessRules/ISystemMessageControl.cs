/*
 * Defines a contract whose implementers receive an integer message id and string parameters
 * through Initialize.
 */
namespace LorveRel.BusinessRules
{
    public interface ISystemMessageControl
    {
        void Initialize(int messageId, string[] parameters);
    }
}
