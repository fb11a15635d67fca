/*
 * Chained builder that stores the ISSQN inputs, with each setter overwriting one field. Criar
 * passes them to ISSQNBaseFacade, where the codes are formatted into text.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ISSQNFacadeFactory
    {
        /// <summary>
        /// Unset int fields stay 0. A zero activity code still reaches ISSQNBaseFacade and is
        /// padded like any other value.
        /// </summary>
        private int _codigoAtividade;
        private int _codigoMunicipioOcorrencia;
        /// <summary>
        /// Defaults to the enum's zero value when SetarIndicadorExigibilidade is not called.
        /// </summary>
        private IndicadorExigibilidade _indicadorExigibilidade;
        /// <summary>
        /// Passed on as an integer and turned into text by ISSQNBaseFacade without any range check.
        /// </summary>
        private int _indicadorIncentivoFIscal;
        private decimal _percentual;
        private decimal _valor;
        private decimal _valorBaseCalculo;

        public ISSQNFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public ISSQNFacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public ISSQNFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public ISSQNFacadeFactory SetarCodigoMunicipioOcorrencia(int codigoMunicipioOcorrencia)
        {
            _codigoMunicipioOcorrencia = codigoMunicipioOcorrencia;
            return this;
        }

        public ISSQNFacadeFactory SetarCodigoAtividade(int codigoAtividade)
        {
            _codigoAtividade = codigoAtividade;
            return this;
        }

        public ISSQNFacadeFactory SetarIndicadorExigibilidade(IndicadorExigibilidade indicadorExigibilidade)
        {
            _indicadorExigibilidade = indicadorExigibilidade;
            return this;
        }

        public ISSQNFacadeFactory SetarIndicadorIncentivoFiscal(int indicadorIncentivoFIscal)
        {
            _indicadorIncentivoFIscal = indicadorIncentivoFIscal;
            return this;
        }

        /// <summary>
        /// The argument order follows the ISSQNBaseFacade constructor, which differs from the order
        /// in which the fields are declared here.
        /// </summary>
        public IISSQNFacade Criar()
        {
            return new ISSQNBaseFacade(_valorBaseCalculo, _percentual, _valor, _codigoMunicipioOcorrencia, _codigoAtividade, _indicadorExigibilidade, _indicadorIncentivoFIscal);
        }
    }
}
