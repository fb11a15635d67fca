/*
 * Maps a person DTO to a Shipay buyer, splitting the single name field into first and last name at
 * the first space.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Shipay
{
    public static class BuyerProjection
    {
        public static Buyer Morfar(this PessoaDto pessoa)
        {
            // A null person or an instance whose exact type is PessoaDtoNull yields no buyer, so
            // callers must accept null.
            if (!pessoa.IsNotNull() || pessoa.IsExactlyObject<PessoaDtoNull>())
                return null;

            // EmailPrincipal and TelefonePrincipal are read without null checks, so they must be
            // set. A null CpfCnpj passes null.
            return Buyer.Criar().Comcpf(pessoa.CpfCnpj?.RemoveCaracteresAlfanumerico())
                .Comemail(pessoa.EmailPrincipal.Endereco)
                .Comfirst_name(PrimeiroNome(pessoa.Nome))
                .Comlast_name(Sobrenome(pessoa.Nome))
                .Comphone(pessoa.TelefonePrincipal.Numero);
        }
        /// <summary>
        /// Example: "  Ana Maria Souza " trims and splits to "Ana". A null name gives null.
        /// </summary>
        private static string PrimeiroNome(string nome)
        {
            return nome?.Trim().Split(' ')[0];
        }
        
        /// <summary>
        /// Example: "Ana  Maria Souza" gives "Maria Souza", because the remainder is trimmed again.
        /// A single word such as "Ana", or a null name, gives null.
        /// </summary>
        private static string Sobrenome(string nome)
        {
            var nomeSemEspacosSeparadoresEspacosDuplos = nome?.Trim();
            var indicePrimeiroEspaco = nomeSemEspacosSeparadoresEspacosDuplos?.IndexOf(' ') ?? -1;

            return indicePrimeiroEspaco < 0 ? null : nomeSemEspacosSeparadoresEspacosDuplos.Substring(indicePrimeiroEspaco + 1).Trim();
        }
    }
}
