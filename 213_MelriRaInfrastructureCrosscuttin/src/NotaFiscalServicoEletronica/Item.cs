/*
 * Builds one service line of an electronic service invoice through chained setters and turns it
 * into key=value command lines. Criar makes an empty instance, and each Com… method stores one
 * value and returns the same object. Obter then reads every public property by reflection and
 * writes the lines between INCLUIRSERVICO and SALVARSERVICO. Decimal inputs are kept in private
 * fields and exposed as invariant-culture strings, so the decimal separator is a dot whatever the
 * machine's locale. Two attributes on properties let Obter drop zero values, or blank them for
 * Padrao8, and the stored standard also decides how Tributavel codes its yes/no value.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{

    public class Item
    {
        private decimal _valorUnitarioServico;

        private decimal _quantidadeServicos;

        private decimal _valorServicos;

        private decimal _valorLiquidoServico;

        private TipoTributacaoIss _tipoTributacao;

        private decimal _valorIss;

        private decimal _aliquotaServico;

        private decimal _baseCalculo;

        private decimal _baseCalculoServico;

        private decimal _valorIssRetido;

        private decimal _descontoIncondicionadoServico;

        /// <summary>
        /// This is a field, not a property, so Obter never writes it as a line. It only steers
        /// Tributavel and the Padrao8 blanking rule. Until ComPadraoNfse is called, it holds the
        /// enum's default value.
        /// </summary>
        private PadraoNfse _padraoNfse;

        #region Construtor

        /// <summary>
        /// The private constructor means instances come only from Criar. Every decimal field starts
        /// at zero until its setter runs, and unset string properties stay null.
        /// </summary>
        private Item() { }

        #endregion

        #region Métodos Estáticos

        public static Item Criar()
        {
            return new Item();
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Set the standard before calling Obter or reading Tributavel, because both read it at the
        /// moment they run. The other setters can be called in any order.
        /// </summary>
        public Item ComPadraoNfse(PadraoNfse padraoNfse)
        {
            _padraoNfse = padraoNfse;

            return this;
        }

        public Item ComValorUnitarioServico(decimal valorunitarioservico)
        {
            _valorUnitarioServico = valorunitarioservico;

            return this;
        }

        public Item ComDiscriminacaoServico(string discriminacaoservico)
        {
            DiscriminacaoServico = discriminacaoservico;

            return this;
        }

        public Item ComQuantidadeServicos(decimal quantidadeServicos)
        {
            _quantidadeServicos = quantidadeServicos;

            return this;
        }

        public Item ComUnidadeServico(string unidadeServico)
        {
            UnidadeServico = unidadeServico;

            return this;
        }

        public Item ComValorServicos(decimal valorservicos)
        {
            _valorServicos = valorservicos;

            return this;
        }

        public Item ComValorLiquidoServico(decimal valorLiquidoServico)
        {
            _valorLiquidoServico = valorLiquidoServico;

            return this;
        }

        public Item ComTipoTributacao(TipoTributacaoIss tipoTributacao)
        {
            _tipoTributacao = tipoTributacao;

            return this;
        }

        public Item ComCodigoItemListaServico(string codigoItemListaServico)
        {
            CodigoItemListaServico = codigoItemListaServico;

            return this;
        }

        public Item ComCodigoCnae(string codigocnae)
        {
            CodigoCnae = codigocnae;

            return this;
        }

        public Item ComValorIss(decimal valoriss)
        {
            _valorIss = valoriss;

            return this;
        }

        public Item ComCodigoCidadePrestacao(string codigocidadeprestacao)
        {
            CodigoCidadePrestacao = codigocidadeprestacao;

            return this;
        }

        public Item ComAliquotaIss(decimal aliquotaServico)
        {
            _aliquotaServico = aliquotaServico;

            return this;
        }

        public Item ComBaseCalculo(decimal basecalculo)
        {
            _baseCalculo = basecalculo;

            return this;
        }

        public Item ComBaseCalculoServico(decimal basecalculoServico)
        {
            _baseCalculoServico = basecalculoServico;

            return this;
        }

        public Item ComDescontoIncondicionadoServico(decimal descontoIncondicionadoServico)
        {
            _descontoIncondicionadoServico = descontoIncondicionadoServico;

            return this;
        }

        public Item ComValorIssRetido(decimal valorissretido)
        {
            _valorIssRetido = valorissretido;

            return this;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// No fixed format is applied, and decimal keeps the scale it was given. For example, 2.5m
        /// prints "2.5", while 2.50m prints "2.50".
        /// </summary>
        public string ValorUnitarioServico => _valorUnitarioServico.ToString(CultureInfo.InvariantCulture);

        public string DiscriminacaoServico { get; protected set; }

        public string QuantidadeServicos => _quantidadeServicos.ToString(CultureInfo.InvariantCulture);

        public string UnidadeServico { get; protected set; }

        [VerificarValorZeroAoGerarTagXml]
        public string ValorServicos => _valorServicos.ToString(CultureInfo.InvariantCulture);

        public string ValorLiquidoServico => _valorLiquidoServico.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Yes/no coding depends on the standard. Padrao101Betha uses "1"/"2" and every other
        /// standard uses "S"/"N". Only IsencaoIss and Imune count as the first value, so any other tax
        /// type gives "2" or "N".
        /// </summary>
        public string Tributavel
        {
            get
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.Padrao101Betha:
                        if (_tipoTributacao != TipoTributacaoIss.IsencaoIss && _tipoTributacao != TipoTributacaoIss.Imune)
                        {
                            return "2";
                        }

                        return "1";

                    default:
                        if (_tipoTributacao != TipoTributacaoIss.IsencaoIss && _tipoTributacao != TipoTributacaoIss.Imune)
                        {
                            return "N";
                        }

                        return "S";
                }
                
            }
        }

        public string CodigoItemListaServico { get; protected set; }

        /// <summary>
        /// This always yields an empty string, so Obter writes the line "TipoDeducao=" on every
        /// call.
        /// </summary>
        public string TipoDeducao => string.Empty;
        
        public string CodigoCnae { get; protected set; }

        public string ValorIss => _valorIss.ToString(CultureInfo.InvariantCulture);

        public string CodigoCidadePrestacao { get; protected set; }

        /// <summary>
        /// With Padrao8 and a zero rate, Obter writes "AliquotaServico=" with no value. Under any
        /// other standard, a zero rate is written as "AliquotaServico=0".
        /// </summary>
        [VerificarValorZeroGerarCampoVazio]
        public string AliquotaServico => _aliquotaServico.ToString(CultureInfo.InvariantCulture);

        [VerificarValorZeroAoGerarTagXml]
        public string BaseCalculo => _baseCalculo.ToString(CultureInfo.InvariantCulture);

        [VerificarValorZeroAoGerarTagXml]
        public string BaseCalculoServico => _baseCalculoServico.ToString(CultureInfo.InvariantCulture);

        [VerificarValorZeroAoGerarTagXml]
        public string DescontoIncondicionadoServico => _descontoIncondicionadoServico.ToString(CultureInfo.InvariantCulture);

        public string ValorIssRetido => _valorIssRetido.ToString(CultureInfo.InvariantCulture);

        #endregion
        #region Métodos Públicos

        /// <summary>
        /// Every public property becomes one line, with the property name as the key, so adding or
        /// renaming a public property changes the output. Lines appear in the order GetProperties
        /// returns them.
        /// </summary>
        public IEnumerable<string> Obter()
        {
            // INCLUIRSERVICO opens the block and SALVARSERVICO closes it, so the first and last
            // lines are the same whichever values were set.
            var _listaComandos = new List<string> { "INCLUIRSERVICO" };

            var _properties = GetType().GetProperties().ToList();

            foreach (var p in _properties)
            {
                // The null-conditional keeps a null string property from throwing. The value then
                // stays null for the checks below.
                var _propertyValue = p.GetValue(this)?.ToString();

                if (p.GetCustomAttributes(typeof(VerificarValorZeroAoGerarTagXml), false).Any())
                {
                    // The test is made on the text. For example, 0m gives "0" and is skipped, but
                    // 0.00m gives "0.00" and is still written.
                    if (!string.IsNullOrEmpty(_propertyValue) && _propertyValue != "0")
                    {
                        _listaComandos.Add($"{p.Name}={_propertyValue}");
                    }
                }
                else if (p.GetCustomAttributes(typeof(VerificarValorZeroGerarCampoVazio), false).Any())
                {
                    if (_propertyValue == "0" && _padraoNfse == PadraoNfse.Padrao8)
                    {
                        _listaComandos.Add($"{p.Name}=");
                    }
                    else
                    {
                        _listaComandos.Add($"{p.Name}={_propertyValue}");
                    }
                }
                else
                {
                    // Interpolating a null writes nothing, so an unset string property gives
                    // "Name=". Tributavel, TipoDeducao and the other unmarked properties all land
                    // in this branch.
                    _listaComandos.Add($"{p.Name}={p.GetValue(this)}");
                }

            }

            _listaComandos.Add("SALVARSERVICO");

            return _listaComandos;
        }

        /// <summary>
        /// Returns the raw decimal, whereas ValorServicos is the string form used by Obter.
        /// </summary>
        public decimal ObterValorServicos()
        {
            return _valorServicos;
        }

        /// <summary>
        /// Falls back to the service base when the general base is zero. For example, BaseCalculo 0
        /// with BaseCalculoServico 150 returns 150, while BaseCalculo 100 returns 100 whatever the
        /// other holds.
        /// </summary>
        public decimal ObterBaseCalculo()
        {
            return _baseCalculo == 0 ? _baseCalculoServico : _baseCalculo;
        }

        #endregion
    }
}
