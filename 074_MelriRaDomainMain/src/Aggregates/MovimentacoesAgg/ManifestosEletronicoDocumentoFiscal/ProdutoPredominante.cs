/*
 * Describes the predominant product of a manifest's cargo: its description, GTIN, NCM, load
 * details and cargo type. Criar returns an empty instance. Each ComX method runs its checks
 * through AssertionConcern, sets the value on the receiver and returns a new copy of all five
 * values from Build, so calls chain and each copy carries forward what earlier steps set.
 * Description, GTIN and NCM are checked, while cargo type and load details are stored as given.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class ProdutoPredominante
    {
        #region Construtor

        private ProdutoPredominante()
        {

        }

        private ProdutoPredominante(string descricao, string ean, string ncm, CargaLotacao cargaLotacao, TipoCargaEnum tipocarga)
        {
            Descricao = descricao;
            Ean = ean;
            Ncm = ncm;
            CargaLotacao = cargaLotacao;
            TipoCarga = tipocarga;
        }

        #endregion

        #region Properties
        //O Campo “xProd” deve conter no máximo de 120 caracteres.
        public virtual string Descricao { get; protected set; }

        public virtual string Ean { get; protected set; }

        public virtual string Ncm { get; protected set; }

        public virtual CargaLotacao CargaLotacao { get; protected set; }

        public virtual TipoCargaEnum TipoCarga { get; protected set; }

        #endregion

        #region Build Method

        protected virtual ProdutoPredominante Build()
        {
            return new ProdutoPredominante(Descricao, Ean, Ncm, CargaLotacao, TipoCarga);
        }
        #endregion

        #region Produto Predominante Creation

        /// <summary>
        /// Starts to build an object
        /// </summary>
        /// <returns></returns>
        public static ProdutoPredominante Criar()
        {
            return new ProdutoPredominante();
        }

        #endregion

        #region Produto Predominante builder implementation

        public virtual ProdutoPredominante ComDescricao(string descricao)
        {
            // Null or empty descriptions are rejected first, and the length check then bounds the
            // text to 1 to 120 characters, so a 121-character text fails the second check.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(descricao), "O campo 'Descrição' do objeto 'Produto predominante' é obrigatório.");
            AssertionConcern.AssertArgumentLength(descricao, 1, 120, "O campo 'Descrição' do objeto 'Produto predominante' deve possuir no máximo 120 carateres.");
            Descricao = descricao;
            return Build();
        }

        public virtual ProdutoPredominante ComEan(string ean)
        {
            // A minimum length of 0 lets an empty GTIN pass, and 15 or more characters fail.
            AssertionConcern.AssertArgumentLength(ean, 0 , 14, "O campo 'GTIN' do objeto 'Produto predominante' deve possuir no máximo 14 carateres.");
            Ean = ean;
            return Build();
        }

        public virtual ProdutoPredominante ComNcm(string ncm)
        {
            // Follows the same pattern as the GTIN check with an upper bound of 8, so an empty NCM
            // passes and a 9-character code fails.
            AssertionConcern.AssertArgumentLength(ncm, 0 , 8, "O campo 'NCM' do objeto 'Produto predominante' deve possuir no máximo 8 carateres.");
            Ncm = ncm;
            return Build();
        }

        public virtual ProdutoPredominante ComTipoCarga(TipoCargaEnum tipocarga)
        {
            TipoCarga = tipocarga;
            return Build();
        }

        public virtual ProdutoPredominante ComCargaLotacao(CargaLotacao cargaLotacao)
        {
            CargaLotacao = cargaLotacao;
            return Build();
        }

        #endregion
    }
}
