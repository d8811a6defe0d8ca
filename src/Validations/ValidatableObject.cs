/*
 * Holds a bindable value with its list of rules; Validate runs every rule against the current
 * value, collects the failing messages into Errors and updates IsValid, which raises a change
 * notification for bindings. Setting Value does not validate by itself, so callers must invoke
 * Validate.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BelroVio.Validations
{
    public class ValidatableObject<T> : BindableObject, IValidity
    {
        private T mainValue;
        private bool isValid;
        public List<IValidationRule<T>> Validations { get; }

        public List<string> Errors { get; }

        public T Value
        {
            get => mainValue;
            set 
            {
                mainValue = value;
                OnPropertyChanged();
            }
        }

        public bool IsValid 
        { 
            get => isValid;
            set 
            {
                isValid = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject()
        {
            // Starts valid so no error shows before the first Validate.
            isValid = true;
            Errors = new List<string>();
            Validations = new List<IValidationRule<T>>();
        }

        public bool Validate()
        {
            Errors.Clear();

            var errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage);

            foreach (var error in errors)
                Errors.Add(error);

            IsValid = !Errors.Any();

            return this.IsValid;
        }
    }

}
