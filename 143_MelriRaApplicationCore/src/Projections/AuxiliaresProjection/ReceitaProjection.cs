/*
 * Maps prescriptions (Receita) and their medicine lines (ReceitaMedicamento) between domain
 * entities and DTOs, one at a time and as sequences. The entity-to-DTO path copies scalar fields,
 * turns null strings into text and hands nested values to their own ProjectedAsDto extensions.
 * Those nested values are the customer's RG, the patient's gender, the prescriber and each item's
 * lookups. Morfar reverses this through ReceitaFactory and ReceitaMedicamentoFactory, using a
 * company reference from the caller and medicine lines converted by MorfarCollection. The
 * collection helpers share one pattern: materialize the input, return an empty sequence when there
 * is nothing, and otherwise project lazily with Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ReceitaProjection
    {
        /// <summary>
        /// The initializer fills the prescription's own fields and then hands the DTO, together
        /// with the entity, to a ProjectedAsDto overload that takes both. Id, Versao and Ativo,
        /// which Morfar reads back from the DTO, are not assigned in this initializer.
        /// </summary>
        public static ReceitaDto ProjectedAsDto(this Receita receita)
        {
            return (ReceitaDto)new ReceitaDto
            {
                // Itens is built from ReceitaMedicamentos through the ReceitaMedicamento
                // collection overload below, so a prescription with no medicine lines gets an
                // empty Itens sequence.
                ClienteNome = receita.ClienteNome.ToStringEmptyWhenNull(),
                ClienteReferencia = receita.ClienteReferencia.ToStringOrEmpty(),
                ClienteRg = receita.ClienteRg.ProjectedAsDto(),
                DataPrescricao = receita.DataPrescricao,
                MovimentacaoData = receita.MovimentacaoData,
                MovimentacaoDescricao = receita.MovimentacaoDescricao.ToStringEmptyWhenNull(),
                MovimentacaoReferencia = receita.MovimentacaoReferencia.ToStringOrEmpty(),
                Notificacao = receita.Notificacao.ToStringEmptyWhenNull(),
                PacienteCodigoInternacionalDoencas = receita.PacienteCodigoInternacionalDoencas.ToStringEmptyWhenNull(),
                PacienteDataNascimento = receita.PacienteDataNascimento,
                PacienteGenero = receita.PacienteGenero.ProjectedAsDto(),
                PacienteNome = receita.PacienteNome.ToStringEmptyWhenNull(),
                PacienteReferencia = receita.PacienteReferencia.ToStringOrEmpty(),
                Prescritor = receita.Prescritor.ProjectedAsDto(),
                PrescritorNome = receita.PrescritorNome.ToStringEmptyWhenNull(),
                PrescritorReferencia = receita.PrescritorReferencia.ToStringOrEmpty(),
                TipoReceituario = receita.TipoReceituario,
                TipoUsoMedicamento = receita.TipoUsoMedicamento,
                Itens = receita.ReceitaMedicamentos.ProjectedAsCollectionDto(),
                CompradorCnpj = receita.CompradorCnpj.ToStringEmptyWhenNull(),
                SubdivisaoTipoReceituario = receita.SubdivisaoTipoReceituario,

            }.ProjectedAsDto(receita);
        }

        /// <summary>
        /// There is no null-object check here, unlike the SPED and favourite-report Morfar methods.
        /// A null receitaDto therefore fails with a NullReferenceException at the first property
        /// read.
        /// </summary>
        public static Receita Morfar(this ReceitaDto receitaDto, string empresaReferencia)
        {
            // Nested DTOs go back through their own Morfar extensions before reaching the factory.
            // Among the strings, only CompradorCnpj passes through IsEmptyUseNull. The medicine
            // lines arrive as the deferred sequence from MorfarCollection, so each
            // ReceitaMedicamento is built when the factory enumerates it, and again on any further
            // enumeration.
            return FluentFactory<ReceitaFactory>.Init()
                .SetarClienteNome(receitaDto.ClienteNome)
                .SetarClienteReferencia(receitaDto.ClienteReferencia)
                .SetarClienteRg(receitaDto.ClienteRg.Morfar())
                .SetarDataPrescricao(receitaDto.DataPrescricao)
                .SetarMovimentacaoData(receitaDto.MovimentacaoData)
                .SetarMovimentacaoDescricao(receitaDto.MovimentacaoDescricao)
                .SetarMovimentacaoRefencia(receitaDto.MovimentacaoReferencia)
                .SetarNotificacao(receitaDto.Notificacao)
                .SetarPacienteCodigoInternacionalDoencas(receitaDto.PacienteCodigoInternacionalDoencas)
                .SetarPacienteDataNascimento(receitaDto.PacienteDataNascimento)
                .SetarPacienteGenero(receitaDto.PacienteGenero.Morfar())
                .SetarPacienteNome(receitaDto.PacienteNome)
                .SetarPacienteReferencia(receitaDto.PacienteReferencia)
                .SetarPrescritor(receitaDto.Prescritor.Morfar())
                .SetarPrescritorNome(receitaDto.PrescritorNome)
                .SetarPrescritorReferencia(receitaDto.PrescritorReferencia)
                .SetarTipoReceituario(receitaDto.TipoReceituario)
                .SetarTipoUsoMedicamento(receitaDto.TipoUsoMedicamento)
                .SetarEmpresaReferencia(empresaReferencia)
                .AdicionarReceitaMedicamentos(receitaDto.Itens.MorfarCollection())
                .SetarCompradorCnpj(receitaDto.CompradorCnpj.IsEmptyUseNull())
                .SetarSubdivisaoTipoReceituario(receitaDto.SubdivisaoTipoReceituario)
                .SetarId(receitaDto.Id)
                .SetarVersao(receitaDto.Versao)
                .SetarAtivo(receitaDto.Ativo)
                .Criar();
        }

        /// <summary>
        /// Materializes the input once with ToListEmptyWhenNull and returns Enumerable.Empty for an
        /// empty list. Otherwise it returns a deferred Select, so each Receita is projected when
        /// the result is enumerated and again on every re-enumeration.
        /// </summary>
        public static IEnumerable<ReceitaDto> ProjectedAsCollectionDto(this IEnumerable<Receita> reservas)
        {
            var lista = reservas.ToListEmptyWhenNull();

            if (!lista.Any())
            {
                return Enumerable.Empty<ReceitaDto>();
            }

            return lista
                .Select(ProjectedAsDto);
        }

        /// <summary>
        /// UsoProlongado, ClasseTerapeutica and UnidadeMedidaMedicamento use their own projections,
        /// while ProdutoServicoReferencia, Quantidade and QuantidadeVenda are copied as they are. A
        /// null DescricaoMedicamento becomes the fixed text "Não informado", and nothing in Morfar
        /// checks for that text.
        /// </summary>
        public static ReceitaMedicamentoDto ProjectedAsDto(this ReceitaMedicamento receitaMedicamento)
        {
            return new ReceitaMedicamentoDto
            {
                UsoProlongado = receitaMedicamento.UsoProlongado.ProjectedAsDto(),
                ClasseTerapeutica = receitaMedicamento.ClasseTerapeutica.ProjectedAsDto(),
                UnidadeMedidaMedicamento = receitaMedicamento.UnidadeMedidaMedicamento.ProjectedAsDto(),
                RegistroMinisterioSaude = receitaMedicamento.RegistroMinisterioSaude.ToStringEmptyWhenNull(),
                Quantidade = receitaMedicamento.Quantidade,
                Lote = receitaMedicamento.Lote.ToStringEmptyWhenNull(),
                ProdutoServicoReferencia = receitaMedicamento.ProdutoServicoReferencia,
                DescricaoMedicamento = receitaMedicamento.DescricaoMedicamento ?? "Não informado",
                QuantidadeVenda = receitaMedicamento.QuantidadeVenda
            };
        }
        /// <summary>
        /// Fills Itens for the Receita projection above. It follows the same pattern: an empty list
        /// gives Enumerable.Empty, and anything else gives a lazy Select over the materialized
        /// list.
        /// </summary>
        public static IEnumerable<ReceitaMedicamentoDto> ProjectedAsCollectionDto(this IEnumerable<ReceitaMedicamento> reservas)
        {
            var lista = reservas.ToListEmptyWhenNull();

            if (!lista.Any())
            {
                return Enumerable.Empty<ReceitaMedicamentoDto>();
            }

            return lista
                .Select(ProjectedAsDto);
        }

        /// <summary>
        /// QuantidadeVenda goes to SetarQuantidadeVendida, and DescricaoMedicamento goes through
        /// IsEmptyUseNull. Lote and RegistroMinisterioSaude reach the factory as received, empty
        /// strings included, and a null DTO fails at the first property read.
        /// </summary>
        public static ReceitaMedicamento Morfar(this ReceitaMedicamentoDto receitaMedicamentoDto)
        {
            return FluentFactory<ReceitaMedicamentoFactory>.Init()
                .SetarClasseTerapeutica(receitaMedicamentoDto.ClasseTerapeutica.Morfar())
                .SetarUsoProlongado(receitaMedicamentoDto.UsoProlongado.Morfar())
                .SetarUnidadeMedidaMedicamento(receitaMedicamentoDto.UnidadeMedidaMedicamento.Morfar())
                .SetarLote(receitaMedicamentoDto.Lote)
                .SetarQuantidade(receitaMedicamentoDto.Quantidade)
                .SetarRegistroMinisterioSaude(receitaMedicamentoDto.RegistroMinisterioSaude)
                .SetarDescricaoMedicamento(receitaMedicamentoDto.DescricaoMedicamento.IsEmptyUseNull())
                .SetarProdutoServicoReferencia(receitaMedicamentoDto.ProdutoServicoReferencia)
                .SetarQuantidadeVendida(receitaMedicamentoDto.QuantidadeVenda)
                .Criar();
        }

        /// <summary>
        /// Feeds AdicionarReceitaMedicamentos in the Receita Morfar. It returns Enumerable.Empty
        /// when there is nothing to convert; otherwise it returns a deferred Select whose entities
        /// are created only as it is enumerated.
        /// </summary>
        public static IEnumerable<ReceitaMedicamento> MorfarCollection(this IEnumerable<ReceitaMedicamentoDto> itens)
        {
            var lista = itens.ToListEmptyWhenNull();

            if (!lista.Any())
            {
                return Enumerable.Empty<ReceitaMedicamento>();
            }

            return lista
                .Select(Morfar);
        }
    }
}
