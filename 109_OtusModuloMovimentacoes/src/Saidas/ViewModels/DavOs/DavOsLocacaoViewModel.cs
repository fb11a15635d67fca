/*
 * Backs the DAV OS rental tab. It edits the contract text, the contract due date and the flag for
 * printing rental payment on a movement. ProjectedAsViewModel loads these from the DTO, or, for a
 * movement with number 0 and no contract text, fills the text from the configured default
 * observation fetched from the service. AtualizarDto writes all three back. Users can also append
 * selected observations to the contract text through ObservacaoCommandParameter.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ControlesSistemas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Gerenciador;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Controls;
using Otus.Infraestrutura.Controls.Abstracts.RepositoryBase;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Base;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Controls.Abstracts.ControlBase;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Services;
using Otus.SistemaManager.Security;
using System;
using Otus.Infraestrutura.Services.DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsLocacaoViewModel : ViewModelDtoBase<MovimentacaoDto>
    {
        public DavOsLocacaoViewModel(MovimentacaoDto dto) : base(dto)
        {
            // Computed once at construction from the user's permitted functions; it is not
            // refreshed afterwards.
            PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        public DateTime DataVencimentoContrato
        {
            get => GetProperty(() => DataVencimentoContrato);
            set => SetProperty(() => DataVencimentoContrato, value);
        }

        public bool PodePesquisarObservacao
        {
            get => GetProperty(() => PodePesquisarObservacao);
            set => SetProperty(() => PodePesquisarObservacao, value);
        }

        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter
        {
            get
            {
                // A new parameter is built on each get. When observations are chosen, trailing
                // spaces are trimmed from non-empty text, one space is added, and the contents are
                // appended joined by spaces. Example: "Clause A  " with ["X","Y"] becomes "Clause
                // A X Y".
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", observacao =>
                {
                    if (!string.IsNullOrEmpty(DadosContrato)) DadosContrato = DadosContrato.TrimEnd() + " ";
                    DadosContrato += string.Join(" ", observacao.Select(x => x.Conteudo));
                }, true);
            }
        }

        public string DadosContrato
        {
            get => GetProperty(() => DadosContrato);
            // The setter callback also copies the text into Dto.DadosContratoDavOs, so the DTO
            // tracks edits before AtualizarDto runs.
            set => SetProperty(() => DadosContrato, value, () => { Dto.DadosContratoDavOs = DadosContrato; });
        }

        public bool ImprimirPagamentoContratoLocacao
        {
            get => GetProperty(() => ImprimirPagamentoContratoLocacao);
            set => SetProperty(() => ImprimirPagamentoContratoLocacao, value);
        }

        public override void ProjectedAsViewModel()
        {
            // The default applies only when all three hold: the DTO has no contract text, Numero
            // is 0, and a default reference is configured; otherwise the DTO's text is used, even
            // if empty.
            if (string.IsNullOrEmpty(Dto.DadosContratoDavOs) && Dto.Numero == default(long) &&
                !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ObservacaoContratoLocacaoPadrao.Referencia))
            {
                DadosContrato = ObterObservacaoPadrao(DadosSistema.ConfiguracaoDto.Saida.ObservacaoContratoLocacaoPadrao.Referencia);
            }
            else
            {
                DadosContrato = Dto.DadosContratoDavOs;
            }

            DataVencimentoContrato = Dto.DataVencimentoContrato;
            ImprimirPagamentoContratoLocacao = Dto.ImprimirPagamentoContratoLocacao;
        }
        
        public string ObterObservacaoPadrao(string referencia)
        {
            // Synchronous service lookup of the observation by reference; only its Conteudo is
            // returned.
            var observacaoDto = DadosSistema.GetService().Canal<IObservacaoDadoAdicionalModuleService, ObservacaoDadoAdicionalDto>(x => x.ObterObservacao(referencia));
            return observacaoDto.Conteudo;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            // A null DTO, or one that is not a MovimentacaoDto, returns without updating the DTO
            // or calling the base.
            if (movimentacaoDto.IsNull()) return;
            movimentacaoDto.DadosContratoDavOs = DadosContrato;
            movimentacaoDto.DataVencimentoContrato = DataVencimentoContrato;
            movimentacaoDto.ImprimirPagamentoContratoLocacao = ImprimirPagamentoContratoLocacao;

            base.AtualizarDto(ref movimentacaoDto);
        }
    }
}
