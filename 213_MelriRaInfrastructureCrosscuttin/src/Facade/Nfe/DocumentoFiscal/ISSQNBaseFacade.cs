/*
 * Builds one ISSQN group in the constructor, turning the numeric inputs into the text fields the
 * group stores. Obter hands the group back.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.U01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ISSQNBaseFacade : IISSQNFacade
    {
        private readonly ISSQN _iSSQN;

        public ISSQNBaseFacade(decimal valorBaseCalculo, decimal percentual, decimal valor, int codigoMunicipioOcorrencia, int codigoAtividade, IndicadorExigibilidade indicadorExigibilidade, int indicadorIncentivoFiscal)
        {
            // The activity code is converted to text and padded on the left with '0' to four
            // characters before being split. For 107, the padded text is 0107.
            var codigoAtividadePreenchido = HelperString.PreencherComCaractereEsquerda(HelperObject.ToStringOrEmpty(codigoAtividade), 4, '0');

            // cListServ joins the first two characters of the padded code, a dot, and the copy
            // starting at index 2, so 0107 gives 01, a dot, then the text from 07. indISS uses the
            // enum's numeric value, not its name. The municipality code and incentive indicator
            // are plain ToString of the integers.
            _iSSQN = new ISSQN()
            {
                vBC = valorBaseCalculo,
                vAliq = percentual,
                vISSQN = valor,
                cMunFG = codigoMunicipioOcorrencia.ToString(),
                cListServ = string.Concat(HelperString.CopiarTexto(codigoAtividadePreenchido, 0, 2), ".", HelperString.CopiarTexto(codigoAtividadePreenchido, 2, 3)),
                indISS = ((int)indicadorExigibilidade).ToString(),
                indIncentivo = indicadorIncentivoFiscal.ToString()
            };
        }

        public TISSQN Obter<TISSQN>() where TISSQN : class
        {
            return _iSSQN as TISSQN;
        }
    }
}
