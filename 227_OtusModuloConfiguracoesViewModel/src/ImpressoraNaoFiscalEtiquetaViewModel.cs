/*
 * Edits only the printer choice for label printing. The picker lists "Nenhuma" followed by the
 * machine's printers, and ProjectedAsViewModel restores the saved printer by its description.
 * AtualizarDto stores the choice through SetarImpressoraNaoFiscalEtiqueta.
 * ImpressoraNaoFiscalOutrosImpressosViewModel reuses everything here except where the choice is
 * saved.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ImpressoraNaoFiscalEtiquetaViewModel : ViewModelDtoBase<ConfiguracaoImpressoraNaoFiscal>
    {
        public ComboBoxViewModel ImpressoraNaoFiscal { get; protected set; }

        public ImpressoraNaoFiscalEtiquetaViewModel(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal)
            : base(configuracaoImpressoraNaoFiscal)
        {
            // Code 0 "Nenhuma" always comes first, so a failed printer lookup still leaves one
            // option.
            var impressorasDaMaquinaLocal = new List<CodigoDescricaoDto>()
                                            {
                                                new CodigoDescricaoDto() { Codigo = 0, Descricao = "Nenhuma" }
                                            };

            try
            {
                // Printer codes are position plus one (1, 2, …), so they are never 0 and depend on
                // the listing order.
                var impressorasLocal = ImpressoraLocalService.ObterListaDeImpressorasDaMaquina()
                                                            .Select((impressora, index) => new CodigoDescricaoDto()
                                                            {
                                                                Codigo = index + 1,
                                                                Descricao = impressora
                                                            });

                impressorasDaMaquinaLocal.AddRange(impressorasLocal);
            }
            catch (Exception ex)
            {
                // The error message is shown and only "Nenhuma" stays in the list.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }

            var comboBoxDtoImpressoraNaoFiscal = new ComboBoxDto()
            {
                Titulo = "Impressora",
                Opcoes = impressorasDaMaquinaLocal,
                Valor = 0
            };

            ImpressoraNaoFiscal = new ComboBoxViewModel(comboBoxDtoImpressoraNaoFiscal);
        }

        public override void ProjectedAsViewModel()
        {
            // Without a Dto the picker keeps its preselected "Nenhuma".
            if (Dto == null)
            {
                return;
            }

            ImpressoraNaoFiscal.ComboBox.Posicionar(x => x.Descricao == Dto.Descricao);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoAtual = dto as ConfiguracaoDto;

            // A dto that is not a ConfiguracaoDto becomes null, and nothing is saved.
            dtoAtual?.ConfiguracaoClient.SetarImpressoraNaoFiscalEtiqueta(RetornarImpressoraNaoFiscal());
        }

        /// <summary>
        /// Only the description is set, taken from the selected item.
        /// </summary>
        public ConfiguracaoImpressoraNaoFiscal RetornarImpressoraNaoFiscal()
        {
            return ConfiguracaoImpressoraNaoFiscal.Criar()
                                                .ComDescricao(ImpressoraNaoFiscal.ComboBox.ItemSelecionado.Descricao);
        }
    }
}
