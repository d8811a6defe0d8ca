/*
 * Wraps any predicate as a validation rule, so a caller can attach a one-off check with its own
 * message to a ValidatableObject.
 */
using System;

namespace BelroVio.Validations
{
    public class ActionValidationRule<T> : IValidationRule<T>
    {
        private readonly Func<T, bool> _predicate;

        public string ValidationMessage { get; set; }

        public ActionValidationRule(Func<T, bool> predicate, string validationMessage)
        {
            _predicate = predicate;
            ValidationMessage = validationMessage;
        }
        public bool Check(T value)
        {
            return _predicate.Invoke(value);
        }
    }
}
