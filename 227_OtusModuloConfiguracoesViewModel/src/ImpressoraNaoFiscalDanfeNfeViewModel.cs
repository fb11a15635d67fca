/*
 * Edits the DANFE NF-e printer choice, its left and top margins and its number of copies, and maps
 * these to and from a ConfiguracaoImpressoraNaoFiscal. The constructor builds every field with
 * default values, so ProjectedAsViewModel only overwrites them when a Dto exists. The saved
 * printer is restored by matching its description. AtualizarDto hands the current choices to the
 * configuration client through RetornarImpressoraNaoFiscal.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ImpressoraNaoFiscalDanfeNfeViewModel : ViewModelDtoBase<ConfiguracaoImpressoraNaoFiscal>
    {
        public ComboBoxViewModel ImpressoraNaoFiscal { get; protected set; }
        public DecimalViewModel MargemEsquerda { get; protected set; }
        public DecimalViewModel MargemSuperior { get; protected set; }
        public InteiroViewModel NumeroCopias { get; protected set; }

        public ImpressoraNaoFiscalDanfeNfeViewModel(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal)
            : base(configuracaoImpressoraNaoFiscal)
        {
            // "Nenhuma" with code 0 is always the first option, so the picker has an entry even
            // when listing the printers fails.
            var impressorasDaMaquinaLocal = new List<CodigoDescricaoDto>()
                                            {
                                                new CodigoDescricaoDto() { Codigo = 0, Descricao = "Nenhuma" }
                                            };

            try
            {
                // Codes are position plus one, e.g. printers A and B get codes 1 and 2, so they
                // never clash with 0; because codes follow the listing order, restoring matches on
                // the description.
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
                // On failure the message is shown and the picker keeps only "Nenhuma".
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }

            // Valor 0 preselects "Nenhuma".
            var comboBoxDtoImpressoraNaoFiscal = new ComboBoxDto()
            {
                Titulo = "Impressora",
                Opcoes = impressorasDaMaquinaLocal,
                Valor = 0
            };

            ImpressoraNaoFiscal = new ComboBoxViewModel(comboBoxDtoImpressoraNaoFiscal);

            // Defaults of 0.5 cm for both margins and 1 copy apply when there is no Dto to
            // project.
            var dtoMargemEsquerda = new DecimalDto()
            {
                Titulo = "Margem esquerda do impresso (Danfe NF-e) em centímetros",
                Valor = 0.5m
            };

            MargemEsquerda = new DecimalViewModel(dtoMargemEsquerda);

            var dtoMargemSuperior = new DecimalDto()
            {
                Titulo = "Margem superior do impresso (Danfe NF-e) em centímetros",
                Valor = 0.5m
            };

            MargemSuperior = new DecimalViewModel(dtoMargemSuperior);

            var dtoNumeroCopias = new InteiroDto()
            {
                Titulo = "Número de vias à imprimir (Danfe NF-e)",
                Valor = 1
            };

            NumeroCopias = new InteiroViewModel(dtoNumeroCopias);
        }

        public override void ProjectedAsViewModel()
        {
            // With no Dto, the constructor defaults and the "Nenhuma" selection stay.
            if (Dto == null)
            {
                return;
            }

            MargemEsquerda.Valor = Dto.MargemEsquerda;
            MargemSuperior.Valor = Dto.MargemSuperior;
            NumeroCopias.Valor = Dto.NumeroCopias;
            // Selects the option whose description equals the saved printer name.
            ImpressoraNaoFiscal.ComboBox.Posicionar(x => x.Descricao == Dto.Descricao);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoAtual = dto as ConfiguracaoDto;

            // If dto is not a ConfiguracaoDto, the cast yields null and nothing is written.
            dtoAtual?.ConfiguracaoClient.SetarImpressoraNaoFiscalDanfeNfe(RetornarImpressoraNaoFiscal());
        }

        /// <summary>
        /// Stores the selected item's description, so a "Nenhuma" choice is saved by that name.
        /// </summary>
        public ConfiguracaoImpressoraNaoFiscal RetornarImpressoraNaoFiscal()
        {
            return ConfiguracaoImpressoraNaoFiscal.Criar()
                                                .ComDescricao(ImpressoraNaoFiscal.ComboBox.ItemSelecionado.Descricao)
                                                .ComMargemEsquerda(MargemEsquerda.Valor)
                                                .ComMargemSuperior(MargemSuperior.Valor)
                                                .ComNumeroCopias(NumeroCopias.Valor);
        }
    }
}
