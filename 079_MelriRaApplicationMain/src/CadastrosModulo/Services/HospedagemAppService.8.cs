using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AutorizacaoModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.CobrancaModulo;
using MelriRa.Application.Core.Contracts.DFeModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.NFCeModulo;
using MelriRa.Application.Core.Contracts.OutrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Financeiro;
using MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FiscalProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Empresas;
using MelriRa.Application.Main.Dto.Cadastros.Financeiro;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Relatorios.Exportacoes;
using MelriRa.Application.Main.Dto.Seguranca;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas.ValueObjects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.DependentesCliente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosHospedes;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.FaturasPagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.Recebimentos.Pagantes;
using MelriRa.Domain.Main.Aggregates.LancamentosServicos.Banhistas;
using MelriRa.Domain.Main.Aggregates.LancamentosServicos.Mensalidades;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Fiscais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacoes.Entregas;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CobrancaProjection;
using MelriRa.Application.Core.Projections.AutorizacaoProjection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.ValueObjects;
using MelriRa.Infrastructure.Crosscutting.Dto.FarolNFCe;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens.ClassificacoesHospedagem;
using MelriRa.Application.Main.Dto.OutrosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Application.Core.Contracts.FinanceiroModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.AntecipacoesRecebimentoQuarto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.ClassificacoesHospedagem.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.ContratosTrabalho;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.DependentesCliente.ValueObjects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.FolhasCheckIn;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.FolhasCheckIn.FiguraAdicionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.FolhasCheckIn.FormaPagamentoAdicionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.HistoricoQuartoConsumo.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposQuarto;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresOperacaoConsumidorFinal;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.AmbulatorioModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enums.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Enums.Faturamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MoreLinq;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService
    {

        /// <summary>
        /// Replaces the base Atualizar so the stay's charged items travel with the update. A null
        /// itens means "keep what is stored"; a non-null list, even an empty one, is taken as the
        /// new item set.
        /// </summary>
        public new async Task<HospedagemDto> Atualizar(HospedagemDto hospedagem, IUsuarioIdentity usuarioIdentity, IEnumerable<ItemDto> itens)
        {
            // Builds the aggregate from the DTO and the caller's identity, so it starts with no
            // items until one of the branches below adds them.
            var hospedagemAgregado = Morfar(hospedagem, usuarioIdentity);
            if (itens.IsNotNull())
                hospedagemAgregado.AdicionarItens(ItemProjection.MorfarCollection(itens));
            else
            {
                // Without this reload the stored items would be lost on save, since the DTO alone
                // carries none. GetById is assumed to find the stay; a missing record would fail
                // here before anything is written.
                var listaItens = _hospedagemRepositoryRead.GetById(hospedagem.Id.TryParseReferencia()).Itens;
                // A stored record with null or no items leaves the aggregate without items rather
                // than calling AdicionarItens with nothing.
                if (listaItens.IsNotNull() && listaItens.Any()) hospedagemAgregado.AdicionarItens(listaItens);
            }
            // Runs after the items are attached, so whatever Atualizar checks or changes on the
            // aggregate sees the final item set.
            hospedagemAgregado.Atualizar();
            // Attachments are keyed by the aggregate's own Id as a string, which comes out empty
            // when the Id is still the default value.
            SalvarAnexos(hospedagem, ((EntityBase) hospedagemAgregado).Id.ToStringEmptyWhenDefault());
            // Persists only after attachments are saved; if SalvarAnexos throws, the record is not
            // updated.
            RepositoryWrite.Update(hospedagemAgregado);
            // The returned DTO is projected from the aggregate just saved, not re-read from the
            // repository.
            return await Task.Factory.StartNew(() => Projetar(hospedagemAgregado));
        }
    }
}
