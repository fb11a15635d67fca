// Stand-in for Canducci.Zip.ZipCode (not served): a CEP of eight digits, with or without its hyphen.
using System.Linq;

namespace Canducci.Zip
{
    public class ZipCode
    {
        private ZipCode(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public static bool TryParse(string value, out ZipCode zipCode)
        {
            var digitos = value?.Replace("-", string.Empty);
            zipCode = digitos != null && digitos.Length == 8 && digitos.All(char.IsDigit) ? new ZipCode(digitos) : null;
            return zipCode != null;
        }
    }
}
