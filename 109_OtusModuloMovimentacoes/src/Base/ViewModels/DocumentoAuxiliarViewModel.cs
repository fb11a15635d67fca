/*
 * Adds a freight-modality choice to movement view models and keeps it in step with the underlying
 * MovimentacaoDto. ProjectedAsViewModel fills OpcoesModalidadeFrete from ModalidadesFrete.Dados
 * and picks an initial option, and the list's selection-changed stream then writes each choice
 * into ModalidadeFrete and the DTO. SolicitarVendedor asks the user to pick an active seller in a
 * combo-box dialog. AtualizarDto copies the chosen modality into a target MovimentacaoDto before
 * the base class copies the rest.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class DocumentoAuxiliarViewModel : MovimentacaoViewModel
    {
        protected DocumentoAuxiliarViewModel()
        {
        }

        protected DocumentoAuxiliarViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
        }

        public CodigoDescricaoDto ModalidadeFrete
        {
            get { return GetProperty(() => ModalidadeFrete); }
            set
            {
                // The DTO is written before the property: null becomes an empty
                // CodigoDescricaoDto, so the DTO's ModalidadeFrete is never null even though the
                // property itself stores null.
                MovimentacaoDto.ModalidadeFrete = value ?? new CodigoDescricaoDto();
                SetProperty(() => ModalidadeFrete, value);
            }
        }

        public override void ProjectedAsViewModel()
        {
            OpcoesModalidadeFrete = new Lista<CodigoDescricaoDto>();
            var modalidades = MelriRa.Application.Core.Projections.AuxiliaresProjection.CodigoDescricaoProjection.ProjectedAsCollectionDto(ModalidadesFrete.Dados);
            OpcoesModalidadeFrete.Adicionar(modalidades);
            // From here on, every selection change in the list, whether by the user or by
            // Posicionar, flows through the setter into the DTO.
            OpcoesModalidadeFrete.WhenAlterouItemSelecionado.Subscribe(x => ModalidadeFrete = x);

            // Initial selection falls through three cases. An existing modality with a non-blank
            // description is kept. Otherwise users allowed to run Administrador or
            // AdministradorIndustria get the configured default for outgoing (Saida) or incoming
            // movements. Everyone else gets the option whose Codigo is 9.
            if (!string.IsNullOrWhiteSpace(MovimentacaoDto.ModalidadeFrete.Descricao))
            {
                OpcoesModalidadeFrete.Posicionar(x => x.Codigo == MovimentacaoDto.ModalidadeFrete.Codigo);
            }
            else if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
            {
                if (MovimentacaoDto.Saida)
                    OpcoesModalidadeFrete.Posicionar(x => x.Codigo.Equals(DadosSistema.ConfiguracaoDto.Saida.ModalidadeFretePadrao.Valor));
                else
                    OpcoesModalidadeFrete.Posicionar(x => x.Codigo.Equals(DadosSistema.ConfiguracaoDto.Entrada.ModalidadeFretePadrao.Valor));
            }
            else
                OpcoesModalidadeFrete.Posicionar(x => x.Codigo == 9);

            // Assigned explicitly after positioning, so the property and the DTO hold the
            // selection before base.ProjectedAsViewModel runs.
            ModalidadeFrete = OpcoesModalidadeFrete.ItemSelecionado;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Positions the list on the given code and copies the resulting selection into
        /// ModalidadeFrete, which also updates the DTO.
        /// </summary>
        public void PosicionarModalidadeFreteMovimentacaoReferenciada(int codigoModalidadeFrete)
        {
            OpcoesModalidadeFrete.Posicionar(x => x.Codigo == codigoModalidadeFrete);
            ModalidadeFrete = OpcoesModalidadeFrete.ItemSelecionado;
        }

        public Lista<CodigoDescricaoDto> OpcoesModalidadeFrete
        {
            get { return GetProperty(() => OpcoesModalidadeFrete); }
            set { SetProperty(() => OpcoesModalidadeFrete, value); }
        }

        public PessoaDto SolicitarVendedor()
        {
            // When the setting to ask for a seller on outgoing movements is off, no dialog is
            // shown and null is returned.
            if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarVendedorAoLancarMovimentacaoSaida.Valor)
                return null;

            var objetoPesquisaVendedores = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto { TipoPessoaCadastro = TipoPessoaCadastro.Vendedor },
                Pagina = 1,
                Tamanho = 100
            };

            // Blocks on .Result until the service answers. Only the first page of at most 100
            // active sellers is fetched.
            var paginaVendedores = DadosSistema.GetService().Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(objetoPesquisaVendedores)).Result;
            if (!paginaVendedores.Lista.Any())
                return null;

            var vendedores = new List<PessoaDto>();

            // The "Nenhum" entry has no Id, so choosing it ends in null at the return, just like
            // cancelling the dialog.
            if (DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>())
                vendedores.Add(new PessoaDto { Nome = "Nenhum" });

            vendedores.AddRange(paginaVendedores.Lista.Cast<PessoaDto>());

            var vendedor = DialogoFactory.MostrarDialogoComboBox("Informe o vendedor", "Vendedor", vendedores, "Nome", false);

            // Null is returned for a cancelled dialog or for any entry whose Id is default or
            // empty; otherwise the chosen seller is returned.
            return vendedor != null && !vendedor.Id.IsObjectIdDefaultOrEmpty() ? vendedor : null;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Targets that are not a MovimentacaoDto are ignored, and the base class is not called
            // for them.
            var movimentacao = dto as MovimentacaoDto;
            if (HelperObject.IsNull(movimentacao)) return;
            movimentacao.ModalidadeFrete = ModalidadeFrete;
            base.AtualizarDto(ref movimentacao);
        }
    }
}
