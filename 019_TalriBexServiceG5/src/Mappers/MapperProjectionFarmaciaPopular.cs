/*
 * Builds FarmaciaSolicitacao objects from joined rows, one per distinct solicitation Id. Each one
 * carries its seller and user, a nested chain of authorisation stages and its Medicamentos. The
 * medicine mapper runs over the same rows first, and its results are indexed by
 * FarmaciaSolicitacaoId. For each solicitation, the first row of its group supplies every nested
 * object through the To helper. A deeper stage is read only when the stage above it came back
 * non-null.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.FarmaciasPopulares;
using TalriBex.ServiceG5.Objects.FarmaciaPopular;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionFarmaciaPopular : MapperProjection<FarmaciaSolicitacao>
    {
        private readonly MapperProjectionMedicamento _mapperProjectionMedicamento;

        public MapperProjectionFarmaciaPopular()
        {
            _mapperProjectionMedicamento = new MapperProjectionMedicamento();
        }

        public override IEnumerable<FarmaciaSolicitacao> Map(IEnumerable<object[]> allObjs)
        {
            var solicitacoes = new List<FarmaciaSolicitacao>();

            // Built once before the loop. A solicitation with no medicines gets an empty list from
            // the lookup, not null.
            var medicamentoLookup = _mapperProjectionMedicamento.Get(allObjs).ToLookup(x => x.FarmaciaSolicitacaoId);


            // Grouping by the Id in the first column keeps the first row of each solicitation. The
            // cast throws if that column holds another type.
            var grades = allObjs.GroupBy(grade => ((FarmaciaSolicitacao)grade[0]).Id).Select(x => x.FirstOrDefault());
            foreach (var grade in grades)
            {
                var novaFarmaciaSolicitacao = grade.To<FarmaciaSolicitacao>();
                // The seller and its user are converted from the same row as the solicitation.
                novaFarmaciaSolicitacao.FarmaciaSolicitacaoVendedor = grade.To<FarmaciaSolicitacaoVendedor>();
                novaFarmaciaSolicitacao.FarmaciaSolicitacaoVendedor.FarmaciaUsuario = grade.To<FarmaciaUsuario>();

                novaFarmaciaSolicitacao.FarmaciaAutorizacao = grade.To<FarmaciaAutorizacao>();
                // Each later block converts the next stage only when every stage above it exists.
                // The chain runs Autorizacao, Confirmacao, ConfirmacaoAutorizacao, Recebimento,
                // ConfirmacaoRecebimento, Estorno, ConfirmacaoEstorno and stops at the first null.
                // The blocks must stay in this order, because each one reads the object the block
                // before it set.
                if (novaFarmaciaSolicitacao.FarmaciaAutorizacao != null)
                {
                    novaFarmaciaSolicitacao.FarmaciaAutorizacao.FarmaciaConfirmacao = grade.To<FarmaciaConfirmacao>();
                }

                if (novaFarmaciaSolicitacao.FarmaciaAutorizacao?.FarmaciaConfirmacao != null)
                {
                    novaFarmaciaSolicitacao.FarmaciaAutorizacao.FarmaciaConfirmacao.ConfirmacaoAutorizacao =
                        grade.To<FarmaciaConfirmacaoAutorizacao>();
                }

                if (novaFarmaciaSolicitacao.FarmaciaAutorizacao?.FarmaciaConfirmacao?.ConfirmacaoAutorizacao != null)
                {
                    novaFarmaciaSolicitacao.FarmaciaAutorizacao.FarmaciaConfirmacao.ConfirmacaoAutorizacao.Recebimento =
                        grade.To<FarmaciaRecebimento>();
                }

                if (novaFarmaciaSolicitacao.FarmaciaAutorizacao?.FarmaciaConfirmacao?.ConfirmacaoAutorizacao?.Recebimento != null)
                {
                    novaFarmaciaSolicitacao.FarmaciaAutorizacao.FarmaciaConfirmacao.ConfirmacaoAutorizacao.Recebimento
                        .ConfirmacaoRecebimento = grade.To<FarmaciaConfirmacaoRecebimento>();
                }

                if (novaFarmaciaSolicitacao.FarmaciaAutorizacao?.FarmaciaConfirmacao?.ConfirmacaoAutorizacao?.Recebimento?.ConfirmacaoRecebimento != null)
                {
                    novaFarmaciaSolicitacao.FarmaciaAutorizacao.FarmaciaConfirmacao.ConfirmacaoAutorizacao.Recebimento.ConfirmacaoRecebimento.Estorno =
                        grade.To<FarmaciaEstorno>();
                }

                if (novaFarmaciaSolicitacao.FarmaciaAutorizacao?.FarmaciaConfirmacao?.ConfirmacaoAutorizacao?.Recebimento?.ConfirmacaoRecebimento?.Estorno !=null)
                {
                    novaFarmaciaSolicitacao.FarmaciaAutorizacao.FarmaciaConfirmacao.ConfirmacaoAutorizacao.Recebimento.ConfirmacaoRecebimento.Estorno.ConfirmacaoEstorno =
                        grade.To<FarmaciaConfirmacaoEstorno>();
                }

                novaFarmaciaSolicitacao.Medicamentos = medicamentoLookup[novaFarmaciaSolicitacao.Id].ToList();
                solicitacoes.Add(novaFarmaciaSolicitacao);
            }

            return solicitacoes;
        }
    }
}
