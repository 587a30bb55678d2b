/*
 * An abstract base with an empty constructor and an overridable ValidateDocument that does
 * nothing.
 */
namespace Validator
{
    public abstract class ValidatorBase
    {
        public ValidatorBase()
        {
        }

        public virtual void ValidateDocument()
        {
        }
    }
}
