/*
 * Turns raw carrier data into a Transporta whose fields are cleaned by helper chains in the
 * constructor and then exposed unchanged through Obter. Each string goes through its own chain,
 * and every chain ends with IsEmptyUseNull.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TransportaFacade : ITransportaFacade
    {
        private readonly Transporta _transporta;

        public TransportaFacade(string cnpj, string cpf, string ie, string uf, string endereco, string municipio, string nome)
        {
            _transporta = new Transporta
            {
                CNPJ = cnpj.RemoveCaracteresAlfanumerico()
                    .CopiarTexto(0, 14)
                    .IsEmptyUseNull(),
                CPF = cpf.ApenasNumeros()
                    .CopiarTexto(0, 11)
                    .IsEmptyUseNull(),
                IE = ie.LimparEspacos()
                    .IsEmptyUseNull(),
                UF = uf.LimparEspacos()
                    .IsEmptyUseNull(),
                xEnder = endereco.LimparEspacos()
                                 .CopiarTexto(0, 60)
                                 .RemoverCaracteresEspeciaisParaNfe()
                                 .RemoverAcentos()
                                 .IsEmptyUseNull(),
                xMun = municipio.LimparEspacos()
                                .CopiarTexto(0, 60)
                                .RemoverCaracteresEspeciaisParaNfe()
                                .RemoverAcentos()
                                .IsEmptyUseNull(),
                xNome = nome.LimparEspacos()
                            .CopiarTexto(0, 60)
                            .RemoverCaracteresEspeciaisParaNfe()
                            .RemoverAcentos()
                            .IsEmptyUseNull()
            };
        }

        public TTransporta Obter<TTransporta>() where TTransporta : class
        {
            return _transporta as TTransporta;
        }
    }
}
