/*
 * Builds one Registro2082 for each coupon referenced by a NotaFiscal, taking model, date and
 * identifiers from either a CupomFiscal or a CupomFiscalEletronico. References are resolved
 * through the shared ArquivoDominioBuilder instance. A reference that is not found, or is neither
 * coupon type, yields no record. The invoice is set with ComNotaFiscal after Criar.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2082Builder
    {
        private Registro2082Builder()
        {
        }



        private Registro2082Builder(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }



        /// <summary>
        /// Copies NotaFiscal into a new builder, and ComNotaFiscal has also set it on the instance
        /// it was called on.
        /// </summary>
        protected virtual Registro2082Builder Build()
        {
            return new Registro2082Builder(this.NotaFiscal);
        }



        public static Registro2082Builder Criar()
        {
            return new Registro2082Builder();
        }



        public virtual Registro2082Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return this.Build();
        }

       

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        public virtual IEnumerable<Registro2082> CriarRegistro2082()
        {
            var lista = new List<Registro2082>();

            foreach (var movReferenciada in this.NotaFiscal.ObterCuponsReferenciados())
            {
                var movimentacao = ArquivoDominioBuilder.GetInstance().ActionObterMovimentacaoPorId(movReferenciada.MovimentacaoReferencia) as DocumentoFiscal;

                if (movimentacao.IsNull())
                    continue;

                var cupomFiscal = movimentacao.To<CupomFiscal>();
                var cfe = movimentacao.To<CupomFiscalEletronico>();

                // Past this check at least one of the two casts is non-null, and the cfe.Numero
                // fallback below relies on that.
                if (cupomFiscal.IsNull() && cfe.IsNull())
                    continue;

                lista.Add(Registro2082.Criar()
                    .ComModelo(movimentacao.Modelo.Modelo)
                    .ComNumeroSerieEcf(cupomFiscal?.NumeroFabricacao)
                    .ComNumeroCaixa(cupomFiscal?.NumeroSequencialEcf ?? 0)
                    .ComDocumento(cupomFiscal != null ? cupomFiscal.Ccf : cfe.Numero)
                    .ComEmissao(movimentacao.DataHoraEmissao)
                    .ComNumeroSerieSat(cfe?.NumeroFabricacaoSat)
                    .ComChaveAcessoCfe(cfe?.ChaveAcesso));
            }

            return lista;
        }

    }
}
