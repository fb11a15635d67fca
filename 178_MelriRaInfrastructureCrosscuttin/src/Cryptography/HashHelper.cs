/*
 * Extension method that hashes a string with SHA-1 and returns the digest as uppercase
 * hexadecimal.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography
{
    public static class HashHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GerarHash(this string texto)
        {
            //Sha do Metodo
            byte[] dataUser;
            byte[] result;

            //Cria uma instancia do SHA1
            using (var sha = SHA1.Create())
            {
                // ASCII encoding turns every non-ASCII character into '?', so "ação" and "a??o"
                // give the same hash. A null texto throws here.
                dataUser = new ASCIIEncoding().GetBytes(texto);

                result = sha.ComputeHash(dataUser);
            }

            var returnValue = new StringBuilder();

            //troca o resultado para string
            foreach (var t in result)
                returnValue.Append(t.ToString("X2"));

            return returnValue.ToString();
        }
    }
}
