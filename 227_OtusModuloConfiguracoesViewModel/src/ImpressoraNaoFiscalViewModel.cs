/*
 * Edits the non-fiscal printer settings: a combo of locally installed printers plus a decimal
 * margin and four on/off options. The constructor fills every control with defaults.
 * ProjectedAsViewModel overwrites them from the Dto when one exists. AtualizarDto and
 * RetornarImpressoraNaoFiscal turn the current control values back into a new
 * ConfiguracaoImpressoraNaoFiscal. The printer is identified only by its description text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ImpressoraNaoFiscalViewModel : ViewModelDtoBase<ConfiguracaoImpressoraNaoFiscal>
    {
        public ImpressoraNaoFiscalViewModel(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal)
            : base(configuracaoImpressoraNaoFiscal)
        {
            // "Nenhuma" is added before the lookup, so it is still present if listing printers
            // fails.
            var countries = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 0, Descricao = "Nenhuma" } };
            try
            {
                var impressoras = ImpressoraLocalService.ObterListaDeImpressorasDaMaquina();
                // Printers are numbered from 1 because code 0 is taken by "Nenhuma"; for example,
                // two printers get codes 1 and 2.
                var dtos = impressoras.Select((a, i) => new CodigoDescricaoDto { Codigo = i + 1, Descricao = a });
                countries.AddRange(dtos);
            }
            catch (Exception ex)
            {
                // A lookup failure is reported in a dialog that stays open, and construction
                // continues with only "Nenhuma" in the combo.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, autoClose: false, textAlignment: HorizontalAlignment.Center);
            }
            ImpressoraNaoFiscal = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Impressora",
                Valor = 0,
                Opcoes = countries
            });
            // Defaults to half a centimetre until ProjectedAsViewModel copies the stored margin.
            MargemEsquerda = new DecimalViewModel(new DecimalDto { Titulo = "Margem esquerda do impresso (Extrato Sat e Danfe NFC-e) em centímetros", Valor = 0.5M });
            EnviarComandoCortarPapel = new BoleanoViewModel(new BoleanoDto { Titulo = "Cortar papel após impressão (Extrato Sat, Danfe NFC-e, Recibo...)", Valor = false });
            EnviarComandoSom = new BoleanoViewModel(new BoleanoDto { Titulo = "Emitir som após impressão no formato texto", Valor = false });
            RollPaper = new BoleanoViewModel(new BoleanoDto { Titulo = "Evitar avanço de papel", Valor = false },
                "* Caso a impressora não suporte o recurso essa função pode ocasionar o fim antecipado da impressão");
            // This is the only option that defaults to true; ProjectedAsViewModel keeps that
            // default when the stored value is null.
            PossuiGavetaConectada = new BoleanoViewModel(new BoleanoDto { Titulo = "Enviar comando para abertura de gaveta", Valor = true },
                "* Função não suportada para PAF-ECF.");
        }

        public ComboBoxViewModel ImpressoraNaoFiscal { get; protected set; }

        public DecimalViewModel MargemEsquerda { get; protected set; }

        public BoleanoViewModel EnviarComandoCortarPapel { get; protected set; }

        public BoleanoViewModel PossuiGavetaConectada { get; protected set; }

        public BoleanoViewModel RollPaper { get; protected set; }

        public BoleanoViewModel EnviarComandoSom { get; protected set; }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null) return;
            // Selects the printer whose name equals the stored Descricao.
            ImpressoraNaoFiscal.ComboBox.Posicionar(x => x.Descricao == Dto.Descricao);
            MargemEsquerda.Valor = Dto.MargemEsquerda;
            EnviarComandoCortarPapel.Valor = Dto.EnviarComandoCortarPapel;
            // A null stored value means "send the drawer command", matching the constructor
            // default.
            PossuiGavetaConectada.Valor = Dto.PossuiGavetaConectada ?? true;
            RollPaper.Valor = Dto.RollPaper;
            EnviarComandoSom.Valor = Dto.EnviarComandoSom;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cds = dto as ConfiguracaoDto;
            // Unlike the cheque printer, nothing is cleared here: a configuration is always
            // written, and choosing "Nenhuma" stores that text as the description.
            cds?.ConfiguracaoClient.SetarImpressoraNaoFiscal(RetornarImpressoraNaoFiscal());
        }

        public ConfiguracaoImpressoraNaoFiscal RetornarImpressoraNaoFiscal()
        {
            // Reads every control at call time, so the result reflects unsaved edits; it is also
            // callable apart from AtualizarDto.
            return ConfiguracaoImpressoraNaoFiscal.Criar().ComDescricao(ImpressoraNaoFiscal.ComboBox.ItemSelecionado.Descricao)
                                                  .ComMargemEsquerda(MargemEsquerda.Valor)
                                                  .ComEnviarComandoCortarPapel(EnviarComandoCortarPapel.Valor)
                                                  .ComRollPaper(RollPaper.Valor)
                                                  .ComPossuiGavetaConectada(PossuiGavetaConectada.Valor)
                                                  .ComEnviarComandoSom(EnviarComandoSom.Valor);
        }
    }
}
