/*
 * Fills in the D2 fields of a PAF-ECF record linked to a movement, at two moments: when the DAV is
 * printed on the ECF, and when a fiscal document tied to it is issued. Each step reads whether the
 * record's PAF key is valid before changing anything. It recomputes the Hash only in that case, so
 * records whose key did not hold are left with their old hash.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public class RegistroD : RegistroPafEcf
    {
        #region Propriedades

        //Referência a Movimentação
        [Index("MovimentacaoReferencia")]
        public virtual MongoDB.Bson.ObjectId MovimentacaoReferencia { get; protected set; }

        #endregion //Propriedades

        #region Métodos

        public virtual RegistroD AtualizarRegistroD2DavImpressoEcf(string numeroFabricacao, string mfAdicional, string marcaEcf, string modeloEcf, int coo)
        {
            // Captured before any field is changed, so the decision to re-hash reflects the record
            // as it stood.
            bool chavePafValida = this.ChavePafValida;
            IRegistroD2PafEcf registroD2PafEcf = this.Registro as IRegistroD2PafEcf;

            // Records whose payload is not a D2 register are returned unchanged, with no hash
            // update.
            if (HelperObject.IsNull(registroD2PafEcf))
                return this;

            registroD2PafEcf.NumeroDeFabricacao = numeroFabricacao;
            registroD2PafEcf.MfAdicional = mfAdicional;
            // The ECF type is always set to "ECF-IF" here; callers cannot choose it.
            registroD2PafEcf.TipoDeEcf = "ECF-IF";
            registroD2PafEcf.MarcaDoEcf = marcaEcf;
            registroD2PafEcf.ModeloDoEcf = modeloEcf;
            registroD2PafEcf.COO = coo;

            if (chavePafValida)
                this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;

            return this;
        }

        public virtual RegistroD AtualizarRegistroD2DavEmitidoEcf(int cooDocumentoFiscalVinculado, int numeroSequencialEcf)
        {
            bool chavePafValida = this.ChavePafValida;
            IRegistroD2PafEcf registroD2PafEcf = this.Registro as IRegistroD2PafEcf;

            if (HelperObject.IsNull(registroD2PafEcf))
                return this;

            registroD2PafEcf.COODocumentoFiscalVinculado = cooDocumentoFiscalVinculado;
            registroD2PafEcf.NumeroSequencialDoEcfEmissorDoDocumentoFiscalVinculado = numeroSequencialEcf;

            // The new hash is built from the whole record after both fields are set, so it covers
            // the new values.
            if (chavePafValida)
                this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;

            return this;
        }

        #endregion Métodos
    }
}
