/*
 * Maps fiscal coupons to Ccf records for the accounting export, filling in the coupon number,
 * services, global discount, cancelled flag, additional charges and the product lines built by
 * ProdutoCupomFiscalBuilder. Like the other builders it is a single shared instance, so the
 * coupons must be set with ComCuponsFiscais and the parameters with ComParametros before calling
 * Build. For companies whose main address is in DF, MA or RS, it also registers the coupon's
 * person with ParticipanteBuilder and stores a participant code on the record.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;

using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    public class CuponsBuilder
    {
        private static CuponsBuilder _instance;

        private CuponsBuilder()
        {
        }

        public virtual IEnumerable<CupomFiscal> CuponsFiscais { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public static CuponsBuilder GetInstance()
        {
            return _instance ?? (_instance = new CuponsBuilder());
        }

        public virtual CuponsBuilder ComCuponsFiscais(
            IEnumerable<CupomFiscal> cuponsFiscais)
        {
            CuponsFiscais = cuponsFiscais;
            return this;
        }

        public virtual CuponsBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual IEnumerable<Ccf> Build()
        {
            return CuponsFiscais.Select( cupom =>
            {
                Ccf ccf = Ccf.Criar()
                          .ComCoo(cupom.Coo.ToString())
                          .ComServicos(cupom.TotalServicos)
                          .ComDescontoGlobal(cupom.TotalDescontos)
                          .ComCancelado(cupom.Situacao.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado>())
                          .ComAcrescimo(cupom.TotalOutrasDespesas)
                          .ComPcc(ProdutoCupomFiscalBuilder.GetInstance()
                                                           .ComCupomFiscal(cupom)
                                                           .ComParametros(Parametros)
                                                           .Build());

                // Outside those three states the record goes out with no participant code, and no
                // participant is registered.
                if (!cupom.Empresa.EnderecoPrincipal.ObterSiglaUf().In("DF", "MA", "RS")) return ccf;

                // Coupons with no person register nothing and get participant code 0 below.
                if (cupom.Pessoa.IsNotNull())
                {
                    // This adds the person reference to the shared ParticipanteBuilder instance as
                    // part of building the coupons.
                    ParticipanteBuilder.GetInstance()
                        .AdicionarParticipanteReferencia(cupom.Pessoa.PessoaReferencia.ToString());
                }

                return ccf.ComCodigoParticipante(cupom.Pessoa == null ? 0 : cupom.Pessoa.PessoaReferencia.Increment);
            }).ToListEmptyWhenNull();
        }
    }
}
