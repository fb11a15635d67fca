/*
 * Builds the ITM record of a goods note, which holds batch data for an item: a lot number, two
 * dates, a quantity, a price and a one-character reference. It writes them as one text line
 * through ObterLinha. Criar returns an instance with every value at its type's default. Each Com
 * method sets a value on the current instance and returns a copy from Build, so values accumulate
 * along a chain.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Itm : Interfaces.IRegistro
    {
        /// <summary>
        /// Holds the raw modality number. The one-character reference written to the line is
        /// derived from it by HelperTributacoes each time ReferenciaBaseCalculoIcmsSt is read.
        /// </summary>
        private int _modalidalidadeBaseCalculoSt;

        private Itm(string numerolote, System.DateTime datafabricacao, System.DateTime datavalidade, decimal quantidadeitenslote, decimal precomaximoconsumidor, int modalidalidadeBaseCalculoSt)
        {
            _modalidalidadeBaseCalculoSt = modalidalidadeBaseCalculoSt;
            this.NumeroLote = numerolote;
            this.DataFabricacao = datafabricacao;
            this.DataValidade = datavalidade;
            this.QuantidadeItensLote = quantidadeitenslote;
            this.PrecoMaximoConsumidor = precomaximoconsumidor;
        }

        private Itm() { }

        public string Tipo
        {
            get { return "ITM"; }
        }

        public string NumeroLote { get; protected set; }

        /// <summary>
        /// If left unset, both dates hold DateTime.MinValue, and that value is what FormatarData
        /// receives.
        /// </summary>
        public System.DateTime DataFabricacao { get; protected set; }

        public System.DateTime DataValidade { get; protected set; }

        public decimal QuantidadeItensLote { get; protected set; }

        public string ReferenciaBaseCalculoIcmsSt
        {
            get { return Helpers.HelperTributacoes.ObterReferenciaBaseCalculoSt(_modalidalidadeBaseCalculoSt); }
        }

        public decimal PrecoMaximoConsumidor { get; protected set; }

        public string ObterLinha()
        {
            // Joins ITM with the lot number (FormatarAlfanumerico with 20), both dates through
            // FormatarData, the quantity, the one-character reference and the price, with no
            // separator. The reference is computed at this point rather than stored.
            return Tipo
                    + Formatos.FormatarAlfanumerico(NumeroLote, 20)
                    + Formatos.FormatarData(DataFabricacao)
                    + Formatos.FormatarData(DataValidade)
                    + Formatos.FormatarNumerico(QuantidadeItensLote, 2)
                    + Formatos.FormatarAlfanumerico(ReferenciaBaseCalculoIcmsSt, 1)
                    + Formatos.FormatarNumerico(PrecoMaximoConsumidor, 2);
        }

        protected Itm Build()
        {
            return new Itm(NumeroLote, DataFabricacao, DataValidade, QuantidadeItensLote, PrecoMaximoConsumidor, _modalidalidadeBaseCalculoSt);
        }

        #region métodos estáticos
        public static Itm Criar()
        {
            return new Itm();
        }

        public Itm ComNumeroLote(string numerolote)
        {
            this.NumeroLote = numerolote;
            return Build();
        }

        public Itm ComDataFabricacao(System.DateTime datafabricacao)
        {
            this.DataFabricacao = datafabricacao;
            return Build();
        }

        public Itm ComDataValidade(System.DateTime datavalidade)
        {
            this.DataValidade = datavalidade;
            return Build();
        }

        public Itm ComQuantidadeItensLote(decimal quantidadeitenslote)
        {
            this.QuantidadeItensLote = quantidadeitenslote;
            return Build();
        }

        public Itm ComPrecoMaximoConsumidor(decimal precomaximoconsumidor)
        {
            this.PrecoMaximoConsumidor = precomaximoconsumidor;
            return Build();
        }

        /// <summary>
        /// This is the only way to set the modality. Its value reaches the line only through
        /// ReferenciaBaseCalculoIcmsSt.
        /// </summary>
        public Itm ComModalidadeBaseCalculoSt(int modalidadeBaseCalculoSt)
        {
            _modalidalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
            return Build();
        }
        #endregion
    }
}
