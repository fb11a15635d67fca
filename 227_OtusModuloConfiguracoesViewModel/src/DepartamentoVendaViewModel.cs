/*
 * Wraps a ConfiguracaoDepartamentoVenda so the sales department can be edited as a selection
 * field, then writes it back into a ConfiguracaoDto's client settings. ProjectedAsViewModel copies
 * the stored reference and description into the selection. AtualizarDto reads them back through
 * RetornarConfiguracaoDepartamentoVenda.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.DevExpress.Validation;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using SelecaoViewModel = Otus.Infraestrutura.ViewModels.Tipos.SelecaoViewModel<MelriRa.Application.Main.Dto.Cadastros.Departamento.DepartamentoDto>;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class DepartamentoVendaViewModel : ViewModelDtoBase<ConfiguracaoDepartamentoVenda>
    {
        public DepartamentoVendaViewModel(ConfiguracaoDepartamentoVenda configuracaoDepartamentoVenda)
            : base(configuracaoDepartamentoVenda)
        {
            // Built once here. ProjectedAsViewModel and RetornarConfiguracaoDepartamentoVenda both
            // dereference DepartamentoVenda without a null check, so it must exist before either
            // runs.
            DepartamentoVenda = new SelecaoViewModel(new SelecaoDto { Titulo = "Departamento da venda" }, "DepartamentoListaView", true);
        }

        public SelecaoViewModel DepartamentoVenda { get; protected set; }

        public override void ProjectedAsViewModel()
        {
            // With no wrapped configuration the selection keeps whatever it already held; nothing
            // is cleared.
            if (Dto.IsNull())
            {
                return;
            }

            DepartamentoVenda.Referencia = Dto.DepartamentoVendaReferencia;
            DepartamentoVenda.DescricaoReferencia = Dto.DepartamentoVendaDescricao;
        }

        /// <summary>
        /// If dto is not a ConfiguracaoDto, the null-conditional makes this a no-op. Otherwise the
        /// client configuration receives a freshly built object, not the instance given to the
        /// constructor.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as ConfiguracaoDto)?.ConfiguracaoClient.SetarDepartamentoVenda(RetornarConfiguracaoDepartamentoVenda());
        }

        public ConfiguracaoDepartamentoVenda RetornarConfiguracaoDepartamentoVenda()
        {
            // Builds from the selection's current values with no empty check, so an unselected
            // department still produces a configuration object rather than null.
            return ConfiguracaoDepartamentoVenda.Criar()
                .ComDepartamentoVendaReferencia(DepartamentoVenda.Referencia)
                .ComDepartamentoVendaDescricao(DepartamentoVenda.DescricaoReferencia);
        }
    }
}
