/*
 * Converts the framework's FarmaciaPopular medication models into the crosscutting Medicamento
 * type. Each quantity, value, authorization and status field is copied through MedicamentoFactory,
 * and only the collection method is public.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.FarmaciasPopulares.Objects;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.FarmaciasPopulares
{
    public static class MedicamentoProjection
    {
        /// <summary>
        /// The return type is written out in full to tell it apart from the input Medicamento,
        /// which comes from the imported Objects namespace.
        /// </summary>
        private static MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.Medicamento Morfar(
            this Medicamento medicamento)
        {
            // Some names change on the way: CodigoBarra feeds SetarCodigoBarras,
            // QuantidadePrescrita feeds SetarQuantidadeDiariaPrescrita and ValorPrecoVenda feeds
            // SetarValorUnitarioVendaApresentacao. A search by the source name will not find the
            // target setter.
            var medicamentoMorfar = 
                FluentFactory<MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.MedicamentoFactory>
                         .Init()
                         .SetarCodigoBarras(medicamento.CodigoBarra)
                         .SetarDescricao(medicamento.Descricao)
                         .SetarAutorizacaoEstorno(medicamento.AutorizacaoEstorno)
                         .SetarAutorizacaoMedicamento(medicamento.AutorizacaoMedicamento)
                         .SetarQuantidadeAutorizada(medicamento.QuantidadeAutorizada)
                         .SetarQuantidadeDevolvida(medicamento.QuantidadeDevolvida)
                         .SetarQuantidadeEstornada(medicamento.QuantidadeEstornada)
                         .SetarQuantidadeDiariaPrescrita(medicamento.QuantidadePrescrita)
                         .SetarQuantidadeSolicitada(medicamento.QuantidadeSolicitada)
                         .SetarQuantidadeInformada(medicamento.QuantidadeInformada)
                         .SetarStatusTransacao(medicamento.StatusTransacao)
                         .SetarValorUnitarioVendaApresentacao(medicamento.ValorPrecoVenda)
                         .SetarValorPrecoSubsidiadoMs(medicamento.ValorPrecoSubsidiadoMs)
                         .SetarValorPrecoSubsidiadoPaciente(medicamento.ValorPrecoSubsidiadoPaciente)
                         .SetarValorPrecoSubsidiadoPacientePosEstorno(medicamento.ValorPrecoSubsidiadoPacientePosEstorno)
                         .SetarValorSubsidiadoMsPosEstorno(medicamento.ValorSubsidiadoMsPosEstorno)
                         .SetarValorTotalVendaPosEstorno(medicamento.ValorTotalVendaPosEstorno)
                         .SetarProdutoServicoEmpresaReferencia(medicamento.ProdutoServicoEmpresaReferencia).Criar();
            return medicamentoMorfar;
        }


        public static IEnumerable<MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.Medicamento> 
            MorfarCollection(this IEnumerable<Medicamento> medicamentos)
        {
            // Morfar is passed as a method group, and ToList maps every medication at once. An
            // empty input yields an empty list, and a null one makes Select throw
            // ArgumentNullException.
            return medicamentos.Select(Morfar).ToList();
        }
    }
}
