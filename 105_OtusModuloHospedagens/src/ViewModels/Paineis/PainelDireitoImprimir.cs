/*
 * Backs a panel that offers printed documents for one lodging: Preencher stores the lodging and
 * sets the title, and the can-execute checks read that stored lodging's status and guests to
 * enable each print command. Each print command fetches the lodging again by Id through the
 * service and picks the 40-column or standard report from a general configuration flag. It then
 * opens the report preview, showing a loader meanwhile and any exception message in a dialog.
 * Closing and sharing hand control back to the shared panel selector, and sharing fills the
 * sharing panel with the same lodging first.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.Reports;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PainelDireitoImprimir : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Panel selector shared with sibling panels; used to go back and to switch to the sharing
        /// panel.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Service taken once at construction and used for every lodging fetch; ObterPessoa asks
        /// DadosSistema for a service again instead.
        /// </summary>
        private readonly IWService _service;

        public PainelDireitoImprimir(Seletor<IPainel> seletorDireito)
        {
            _seletorDireito = seletorDireito;
            _service = DadosSistema.GetService();

            FecharCommand = new DelegateCommand(FecharMethod);

            // Each AsyncCommand pairs a print method with its can-execute check, and every check
            // reads the Hospedagem property, so nothing is enabled until Preencher has set a
            // lodging.
            ImprimirRegistroHospedeCommand = new AsyncCommand(ImprimirFichaRegistroHospede, PodeImprimirFichaRegistroHospede);
            ImprimirExtratoHospedagemCommand = new AsyncCommand(ImprimirExtratoHospedagem, PodeImprimirExtratoHospedagem);
            ImprimirDemonstrativoConsumoCommand = new AsyncCommand(ImprimirDemonstrativoConsumo, PodeImprimirDemonstrativoConsumo);
            ImprimirDemonstrativoConsumoCompletoCommand = new AsyncCommand(ImprimirDemonstrativoConsumoCompleto, PodeImprimirDemonstrativoConsumoCompleto);
            ImprimirResumoCommand = new AsyncCommand(ImprimirResumo, PodeImprimirResumo);

            ImprimirComprovanteReservaCommand = new AsyncCommand(ImprimirComprovanteReserva, PodeImprimirComprovanteReserva);

            CompartilharImpressosCommand = new DelegateCommand(CompartilharImpresso, true);
        }

        /// <summary>
        /// Lodging the panel was filled with; print methods use only its Id and fetch the full data
        /// again, while can-execute checks use its status and guests as stored.
        /// </summary>
        public HospedagemDto Hospedagem
        {
            get { return GetProperty(() => Hospedagem); }
            set { SetProperty(() => Hospedagem, value); }
        }

        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// Fills the sharing panel with the current lodging before selecting it, so that panel
        /// opens with this lodging's data.
        /// </summary>
        public void CompartilharImpresso()
        {
            _seletorDireito.Get<PainelDireitoCompartilharImpresso>().Preencher(Hospedagem);
            _seletorDireito.Selecionar<PainelDireitoCompartilharImpresso>();
        }

        public ICommand FecharCommand { get; set; }

        private async Task ImprimirExtratoHospedagem()
        {
            try
            {
                // The loader is shown only after this fetch, so a fetch error reaches the catch
                // with no loader up; the finally still calls EsconderLoader.
                var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.ObterHospedagemReferencia(Hospedagem.Id));

                LoaderProcessoService.MostrarLoader("Imprimindo extrato da hospedagem...");

                // The configuration flag chooses the 40-column layout instead of the standard one;
                // the same check repeats in every print method except the reservation receipt.
                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    ExtratoHospedagem40Colunas imprimirComandaVendaComputador = new ExtratoHospedagem40Colunas(hospedagemDto);
                    imprimirComandaVendaComputador.Processar().ShowPreviewDialog();
                }
                else
                {
                    new ExtratoHospedagem(hospedagemDto).Processar().ShowPreviewDialog();
                }

            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        /// <summary>
        /// Enabled only for a real lodging whose status code equals Fechado.
        /// </summary>
        private bool PodeImprimirExtratoHospedagem()
        {
            if (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>())
            {
                return Hospedagem.SituacaoHospedagem.Codigo.Equals((int)HospedagemSituacaoEnum.Fechado);
            }

            return false;
        }

        private async Task ImprimirFichaRegistroHospede()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo ficha nacional de registro de hóspede...");

                var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.ObterHospedagemReferencia(Hospedagem.Id));

                // With no guests, one form is still printed, using a PessoaDtoNull in place of a
                // person.
                if (!hospedagemDto.Hospedes.Any())
                {
                    new FichaRegistroHospede(hospedagemDto, new PessoaDtoNull()).Processar().ShowPreviewDialog();

                    return;
                }

                // One form per guest, each previewed in turn; ShowPreviewDialog is modal, so the
                // next form opens after the previous preview closes.
                foreach (var cliente in hospedagemDto.Hospedes)
                {
                    var pessoaDto = ObterPessoa(cliente.PessoaReferencia);

                    new FichaRegistroHospede(hospedagemDto, pessoaDto).Processar().ShowPreviewDialog();
                }
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Looks up a person synchronously by reference; an empty reference returns PessoaDtoNull
        /// without calling the service.
        /// </summary>
        private PessoaDto ObterPessoa(string pessoaReferencia)
        {
            if (pessoaReferencia.IsEmpty())
            {
                return new PessoaDtoNull();
            }

            return DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoaReferencia));
        }

        /// <summary>
        /// Only needs a real lodging, whatever its status.
        /// </summary>
        private bool PodeImprimirFichaRegistroHospede()
        {
            return Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>();
        }

        /// <summary>
        /// Must run before the commands are usable. For example, a lodging with Quarto 12 gives the
        /// title "Impressos para o quarto 12"; a null argument throws when the title reads Quarto.
        /// </summary>
        public void Preencher(HospedagemDto hospedagemDto)
        {
            Hospedagem = hospedagemDto;

            Titulo = string.Format("Impressos para o quarto {0}", Hospedagem.Quarto);
        }

        private async Task ImprimirDemonstrativoConsumo()
        {
            try
            {
                var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.ObterHospedagemReferencia(Hospedagem.Id));

                // Only the first guest's comanda is checked; if it is 0, the report without a
                // client is printed and no comanda is asked for.
                if (hospedagemDto.Hospedes.Select(x => x.Comanda).FirstOrDefault() == 0)
                {
                    LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                    if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                    {
                        new DemonstrativoConsumoSemCliente40Colunas(hospedagemDto).Processar().ShowPreviewDialog();
                    }
                    else
                    {
                        new DemonstrativoConsumoSemCliente(hospedagemDto).Processar().ShowPreviewDialog();
                    }

                    return;
                }

                // Lets the user choose one guest entry, shown by its Comanda value; a null result
                // means nothing was chosen and the method returns, with the finally hiding a
                // loader that was never shown.
                var comandaDto = DialogoFactory.MostrarDialogoComboBox<ClienteComandaDto>("Informe de qual comanda você deseja obter o demonstrativo de consumo", "Comandas", hospedagemDto.Hospedes, "Comanda", true);

                if (comandaDto.IsNull())
                {
                    return;
                }

                var pessoaDto = ObterPessoa(comandaDto.PessoaReferencia);

                // When no person record is found, a plain PessoaDto is built from the name and
                // document stored on the comanda so the report still has a client.
                if (pessoaDto.Is<PessoaDtoNull>())
                {
                    pessoaDto = new PessoaDto();
                    pessoaDto.Nome = comandaDto.PessoaNome;
                    pessoaDto.CpfCnpjFormatado = comandaDto.PessoaDocumento;
                }

                LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    // The chosen comanda number is passed along so the report covers that comanda.
                    new DemonstrativoConsumo40Colunas(hospedagemDto, pessoaDto, comandaDto.Comanda).Processar().ShowPreviewDialog();
                }
                else
                {
                    new DemonstrativoConsumo(hospedagemDto, pessoaDto, comandaDto.Comanda).Processar().ShowPreviewDialog();
                }
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        /// <summary>
        /// Same rule as the statement: a real lodging with status Fechado.
        /// </summary>
        private bool PodeImprimirDemonstrativoConsumo()
        {
            if (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>())
            {
                return Hospedagem.SituacaoHospedagem.Codigo.Equals((int)HospedagemSituacaoEnum.Fechado);
            }

            return false;
        }

        private async Task ImprimirDemonstrativoConsumoCompleto()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.ObterHospedagemReferencia(Hospedagem.Id));

                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    // Prints every comanda of the lodging in one report, with no selection dialog.
                    new DemonstrativoConsumoTodasComandas40Colunas(hospedagemDto).Processar().ShowPreviewDialog();
                }
                else
                {
                    new DemonstrativoConsumoTodasComandas(hospedagemDto).Processar().ShowPreviewDialog();
                }


            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        /// <summary>
        /// Requires at least one guest with a comanda above 0 and status Fechado; a lodging where
        /// every comanda is 0 stays disabled.
        /// </summary>
        private bool PodeImprimirDemonstrativoConsumoCompleto()
        {
            if (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>())
            {
                var comandas = Hospedagem.Hospedes.Any(x => x.Comanda > 0);

                if (comandas)
                {
                    return Hospedagem.SituacaoHospedagem.Codigo.Equals((int)HospedagemSituacaoEnum.Fechado);
                }
            }

            return false;
        }

        private async Task ImprimirResumo()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo resumo da hospedagem...");

                var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.ObterHospedagemReferencia(Hospedagem.Id));

                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    ResumoHospedagem40Colunas resumoHospedagem = new ResumoHospedagem40Colunas(hospedagemDto);
                    resumoHospedagem.Processar().ShowPreviewDialog();
                }
                else
                {
                    new ResumoHospedagem(hospedagemDto).Processar().ShowPreviewDialog();
                }

            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        /// <summary>
        /// Like the registration form, enabled for any real lodging whatever its status.
        /// </summary>
        private bool PodeImprimirResumo()
        {
            return Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>();
        }

        /// <summary>
        /// Enabled only while the status code is ReservaAntecedente or Email, compared through
        /// GetValueInt.
        /// </summary>
        private bool PodeImprimirComprovanteReserva()
        {
            if (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>())
            {
                return Hospedagem.SituacaoHospedagem.Codigo.Equals(HospedagemSituacaoEnum.ReservaAntecedente.GetValueInt()) ||
                       Hospedagem.SituacaoHospedagem.Codigo.Equals(HospedagemSituacaoEnum.Email.GetValueInt());
            }

            return false;
        }
        private async Task ImprimirComprovanteReserva()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo comprovante de reserva...");

                var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(x => x.ObterHospedagemReferencia(Hospedagem.Id));

                // This receipt has a single layout and ignores the 40-column flag.
                new ComprovanteReservaHospedagem(hospedagemDto).Processar().ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Panel title, set only by Preencher.
        /// </summary>
        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        /// <summary>
        /// Load and UnLoad do nothing; the panel's state comes only from Preencher.
        /// </summary>
        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// The panel never blocks going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand ImprimirRegistroHospedeCommand { get; set; }
        public ICommand ImprimirExtratoHospedagemCommand { get; set; }
        public ICommand ImprimirDemonstrativoConsumoCommand { get; set; }
        public ICommand ImprimirDemonstrativoConsumoCompletoCommand { get; set; }
        public ICommand ImprimirResumoCommand { get; set; }
        public ICommand ImprimirComprovanteReservaCommand { get; set; }
        /// <summary>
        /// Sharing is not tied to the lodging's status; CompartilharImpresso passes whatever
        /// Hospedagem holds.
        /// </summary>
        public ICommand CompartilharImpressosCommand { get; set; }
    }
}
