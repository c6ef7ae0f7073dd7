/*
 * Wraps one typed setting under a key, holding a default until a string update passes its
 * validator, after which the converter's result replaces Value.
 */
namespace VirtualControlPanel.CrossPlatform.Services.FriendlyLogger
{
    /// <summary>
    /// This class hold the validator function and visualtion function for each setting
    /// </summary>
    /// <typeparam name="T">Setting object type</typeparam>
    internal class UserAttribute<T>
    {
        public delegate bool CheckValue(string value);
        public delegate T ConvertToValue(string value);

        private CheckValue Validator;
        private ConvertToValue Converter;

        public UserAttribute(string key, T defaultValue, CheckValue checkValue, ConvertToValue convertToValue)
        {
            Key = key;
            Value = defaultValue;
            Validator = checkValue;
            Converter = convertToValue;
        }

        /// <summary>
        /// Rejected input is ignored without error, so Value keeps its prior state; the validator
        /// must accept only strings the converter can handle, or the converter's failure surfaces
        /// here.
        /// </summary>
        public void SetValue(string value)
        {
            if (Validator(value))
            {
                Value = Converter(value);
            }
        }

        public string Key { get; private set; }
        public T Value { get; private set; }
    }
}
