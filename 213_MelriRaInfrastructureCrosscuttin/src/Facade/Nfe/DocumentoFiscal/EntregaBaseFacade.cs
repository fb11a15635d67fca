/*
 * Builds one Entrega in the constructor from identification, address and contact values, and
 * exposes it through a generic accessor. Document numbers and IE are reduced with ApenasNumeros or
 * RemoveCaracteresAlfanumerico and cut with CopiarTexto at 11 or 14. Text fields go through the
 * same 60-length chain as the address facades, and the two codes are copied unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EntregaBaseFacade : IEntregaFacade
    {
        private readonly Entrega _entrega;

        /// <summary>
        /// xNome, xLgr, nro, xBairro, xMun and UF keep what their chain returns. xCpl, xPais, fone,
        /// email and IE end with IsEmptyUseNull.
        /// </summary>
        public EntregaBaseFacade(string CPF, string CNPJ, string nome, string logradouro, string numero, string complemento, string bairro, int codigoIBGEMunicipio, string municipio, string UF, string cEP, int codigoBACEN, string pais, string telefone, string email, string iE, string idEstrangeiro)
        {
            // CPF is cut at 11 and CNPJ at 14. CNPJ gets the IsEmptyUseNull step only when
            // HelperString.IsNullOrEmpty reports idEstrangeiro as empty; when idEstrangeiro has a
            // value, CNPJ keeps whatever its chain returns.
            _entrega = new Entrega
            {
                CPF    = HelperString.ApenasNumeros(CPF).CopiarTexto(0, 11, true).IsEmptyUseNull(),
                CNPJ   = HelperString.IsNullOrEmpty(idEstrangeiro) ? HelperString.RemoveCaracteresAlfanumerico(CNPJ).CopiarTexto(0, 14, true).IsEmptyUseNull() : HelperString.RemoveCaracteresAlfanumerico(CNPJ).CopiarTexto(0, 14, true),
                xNome  = HelperString.LimparEspacos(nome).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                xLgr   = HelperString.LimparEspacos(logradouro).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                nro    = HelperString.LimparEspacos(numero).CopiarTexto(0, 60, true),
                xCpl   = HelperString.LimparEspacos(complemento).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                xBairro= HelperString.LimparEspacos(bairro).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                cMun   = codigoIBGEMunicipio,
                xMun   = HelperString.LimparEspacos(municipio).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                UF     = HelperString.LimparEspacos(UF).CopiarTexto(0, 2, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos(),
                CEP    = HelperString.ApenasNumeros(cEP).ToInt(),
                cPais  = codigoBACEN,
                xPais  = HelperString.LimparEspacos(pais).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                fone   = HelperString.ApenasNumeros(telefone).CopiarTexto(0, 14, true).LimparEspacos().IsEmptyUseNull(),
                email  = HelperString.LimparEspacos(email).CopiarTexto(0, 60, true).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                IE     = HelperString.ApenasNumeros(iE).CopiarTexto(0, 14, true).IsEmptyUseNull()
            };
        }

        /// <summary>
        /// The as cast yields null when the requested type is not compatible with Entrega.
        /// </summary>
        public TEntrega Obter<TEntrega>() where TEntrega : class => _entrega as TEntrega;
    }
}
