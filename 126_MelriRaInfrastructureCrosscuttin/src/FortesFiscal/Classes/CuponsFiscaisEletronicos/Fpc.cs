/*
 * Represents one payment-method record, tagged "FPC", for a coupon. The payment code is not stored
 * directly: it is computed on each read by HelperFormaPagamento from three raw inputs (species
 * code, debit flag and voucher-type code). The card operator code is blanked when zero. Values
 * enter through the same builder chain as the sibling records, where each Com method writes the
 * current instance and returns a fresh copy from Build, and ObterLinha lays out the fields in a
 * fixed order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Fpc : Interfaces.IRegistro
    {
        /// <summary>
        /// Raw inputs for FormaPagamento. None of them reaches the line on its own; only the code
        /// derived from all three does.
        /// </summary>
        private int _codigoEspeciePagamento;

        private bool _debito;

        private int _codigoTipoVale;

        /// <summary>
        /// Held as an integer, where 0 means not given; AdministradoraCartao turns 0 into an empty
        /// string.
        /// </summary>
        private int _administradoraCartao;

        #region [ Construtores ]

        private Fpc()
        { }

        private Fpc(
            int codigoEspeciePagamento,
            bool debito,
            int codigoTipoVale,
            decimal valor,
            int adminitradoracartao,
            string bandeira,
            string codigoautorizacao)
        {
            this._codigoEspeciePagamento = codigoEspeciePagamento;
            this._debito = debito;
            this._codigoTipoVale = codigoTipoVale;
            this.Valor = valor;
            this._administradoraCartao = adminitradoracartao;
            this.Bandeira = bandeira;
            this.CodigoAutorizacao = codigoautorizacao;
        }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// <para>Identificador do registro</para>
        /// </summary>
        public string Tipo
        {
            get { return "FPC"; }
        }

        /// <summary>
        /// <para>Forma de Pagamento</para>
        /// </summary>
        public string FormaPagamento
        {
            // Recomputed on every read, so changing any of the three inputs through the builder
            // changes the code. ObterLinha writes it with width 2.
            get { return HelperFormaPagamento.ObterCodigoFormaPagamento(_codigoEspeciePagamento, _debito, _codigoTipoVale); }
        }

        /// <summary>
        /// <para>Valor</para>
        /// </summary>
        public decimal Valor { get; protected set; }

        /// <summary>
        /// <para>Administradora Cartao</para>
        /// </summary>
        public string AdministradoraCartao
        {
            get
            {
                // Example: 0 gives "" and 123 gives "123".
                return _administradoraCartao != 0 ? _administradoraCartao.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// <para>Bandeira</para>
        /// </summary>
        public string Bandeira { get; protected set; }

        /// <summary>
        /// <para>Código de Autorização</para>
        /// </summary>
        public string CodigoAutorizacao { get; protected set; }

        #endregion

        #region [ Métodos Públicos ]

        public string ObterLinha()
        {
            // Bandeira is written before AdministradoraCartao, which is not the order of the
            // constructor parameters. The line follows this expression, not the declarations.
            return Tipo +
                   Formatos.FormatarAlfanumerico(FormaPagamento, 2) +
                   Formatos.FormatarNumerico(Valor, 2) +
                   Formatos.FormatarAlfanumerico(Bandeira, 2) +
                   Formatos.FormatarAlfanumerico(AdministradoraCartao, 9) +
                   Formatos.FormatarAlfanumerico(CodigoAutorizacao, 20);
        }

        #endregion

        #region [ Construtor ]

        protected Fpc Build()
        {
            return new Fpc
                            (
                                _codigoEspeciePagamento,
                                _debito,
                                _codigoTipoVale,
                                Valor,
                                _administradoraCartao,
                                Bandeira,
                                CodigoAutorizacao
                            );
        }

        #endregion

        #region [ Builder]

        public static Fpc Criar()
        {
            return new Fpc();
        }

        /// <summary>
        /// Each Com method assigns on this instance and then returns Build's copy, so earlier
        /// chained values carry over.
        /// </summary>
        public Fpc ComCodigoEspeciePagamento(int codigoEspeciePagamento)
        {
            _codigoEspeciePagamento = codigoEspeciePagamento;
            return Build();
        }

        /// <summary>
        /// The debit flag only feeds FormaPagamento and has no column of its own.
        /// </summary>
        public Fpc ComDebito(bool debito)
        {
            _debito = debito;
            return Build();
        }

        public Fpc ComcodigoTipoVale(int codigoTipoVale)
        {
            _codigoTipoVale = codigoTipoVale;
            return Build();
        }

        public Fpc ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public Fpc ComAdministradoraCartao(int adminitradoracartao)
        {
            _administradoraCartao = adminitradoracartao;
            return Build();
        }

        public Fpc ComBandeira(string bandeira)
        {
            Bandeira = bandeira;
            return Build();
        }

        public Fpc ComCodigoAutorizacao(string codigoautorizacao)
        {
            CodigoAutorizacao = codigoautorizacao;
            return Build();
        }

        #endregion
    }
}
