/*
 * Updates a lodging record from its DTO while keeping its item list. Items passed by the caller
 * are added to the aggregate; when none are passed, the items already stored for that record are
 * reloaded and added instead. Attachments are then saved, the aggregate is written through the
 * write repository and projected back to a DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MoreLinq;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService
    {

        /// <summary>
        /// Declared with new, so it hides the inherited Atualizar instead of overriding it; a call
        /// made through a base-class reference does not reach this version.
        /// </summary>
        public new async Task<HospedagemDto> Atualizar(HospedagemDto hospedagem, IUsuarioIdentity usuarioIdentity, IEnumerable<ItemDto> itens)
        {
            var hospedagemAgregado = Morfar(hospedagem, usuarioIdentity);
            // Only a null item list triggers the reload below. An empty but non-null list adds
            // nothing, so the stored items are not carried over in that case.
            if (itens.IsNotNull())
                hospedagemAgregado.AdicionarItens(ItemProjection.MorfarCollection(itens));
            else
            {
                // The DTO id is parsed into a reference and the saved record is read back, so that
                // an update sent without items keeps the items already stored.
                var listaItens = _hospedagemRepositoryRead.GetById(hospedagem.Id.TryParseReferencia()).Itens;
                if (listaItens.IsNotNull() && listaItens.Any()) hospedagemAgregado.AdicionarItens(listaItens);
            }
            hospedagemAgregado.Atualizar();
            // Attachments are keyed by the aggregate's id as a string, reached through the
            // EntityBase cast; a default id yields an empty string.
            SalvarAnexos(hospedagem, ((EntityBase) hospedagemAgregado).Id.ToStringEmptyWhenDefault());
            RepositoryWrite.Update(hospedagemAgregado);
            // Projection runs on a new task only after the write call has returned.
            return await Task.Factory.StartNew(() => Projetar(hospedagemAgregado));
        }
    }
}
