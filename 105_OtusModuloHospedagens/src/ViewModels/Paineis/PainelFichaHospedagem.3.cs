/*
 * Handles the guest, service search, attachment and save actions of the lodging record panel,
 * working on collections and properties declared elsewhere in the class. Editing a guest takes one
 * entry out of ClientesViewModel and copies its fields back into the form. A service search either
 * selects a single match directly or navigates to ProdutoServicoListaView, whose callback ends in
 * the same selection method. Images and files are read from disk into Imagens and Arquivos, and
 * opening an attachment writes its bytes into a Temp folder beside the executable, with the path
 * checked by CaminhoAnexo. Gravar confirms multi-room bookings, builds the DTOs, then refreshes
 * whichever left panel is active before clearing the form.
 */
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Enumerados;
using MelriRa.Application.Main.Dto.Cadastros.Especies;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Quartos;
using MelriRa.Application.Main.Dto.Module.PrintDefaultModule;
using MelriRa.Application.Main.Dto.Module.PrintDefaultModule.CargasViewCargaEmbarque;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.Financeiro;
using MelriRa.Distributed.Wcf.Main.Contracts.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.RelatoriosModule;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Unity;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Lista;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas;
using Otus.Modulo.Hospedagens.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.IO;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// The entry is removed from ClientesViewModel before its data is copied into the form
        /// fields, so the guest stops being listed while it is being edited.
        /// </summary>
        private void EditarHospede(object comandasViewModel)
        {
            ClientesViewModel.Remover(comandasViewModel as HospedesViewModel);

            var hospedesViewModel = comandasViewModel as HospedesViewModel;
            var cliente = hospedesViewModel.ClienteComanda;

            NomeHospede = cliente.PessoaNome;
            DocumentoHospede = cliente.PessoaDocumento;
            ComandaHospede = cliente.Comanda;
            TipoPessoa = cliente.TipoPessoa;

            // Each lookup list gets a predicate that matches the guest's stored Codigo, so the
            // combo selections follow the guest being edited.
            Generos.Posicionar(x => x.Codigo.Equals(cliente.Genero.Codigo));
            Racas.Posicionar(x => x.Codigo.Equals(cliente.Raca.Codigo));
            Deficiencias.Posicionar(x => x.Codigo.Equals(cliente.Deficiencia.Codigo));
            OpcoesDeficiencias.Posicionar(x => x.Codigo.Equals(cliente.OpcaoDeficiencia.Codigo));


            Nacionalidade = cliente.Nacionalidade;
            // String Equals is exact and case-sensitive, so only a TipoPessoa of exactly
            // "Estrangeira" marks the guest as foreign.
            Estrangeiro = cliente.TipoPessoa.Equals("Estrangeira");
        }

        private void RemoverHospede(object comandasViewModel)
        {
            ClientesViewModel.Remover(comandasViewModel as HospedesViewModel);
        }

        /// <summary>
        /// Any failure in the search or the server call is caught here, which clears the typed text
        /// and shows the exception message in a dialog.
        /// </summary>
        private async void PesquisarProduto()
        {
            try
            {
                var informacao = HelperString.ToStringEmptyWhenNull(InformacaoPesquisa);

                // Only the segment after the first asterisk is kept: "3*789" becomes "789", and
                // "3*" becomes an empty string, which then skips the server query below.
                if (informacao.Contains("*"))
                    informacao = HelperString.ToStringEmptyWhenNull(informacao.Split('*')[1]);

                // When the barcode service returns a non-null internal code, that code is what
                // gets searched instead of the raw text.
                var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);

                // Only the first page of up to 100 active products is requested, so the
                // single-match shortcut counts matches within that page alone.
                var objetoPesquisa = new PesquisaDto
                {
                    Informacao = new PesquisaProdutoServicoDto
                    {
                        Informacao = HelperObject.IsNotNull(codigoInterno) ? codigoInterno : informacao
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                //Teste se a pesquisa possui informação, pra não ficar listando todos os produtos caso o campo esteja vazio.
                if (!HelperString.IsNullOrEmpty(informacao))
                {
                    // ConfigureAwait(true) resumes on the captured context, so the bound
                    // properties and navigation in ProcessarRetornoPesquisa are touched from the
                    // calling thread.
                    var resultado = await ((DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisa)))).ConfigureAwait(true);

                    ProcessarRetornoPesquisa(resultado.Lista.OfType<ProdutoServicoEmpresaDto>(), informacao);
                    return;
                }

                // An empty search passes an empty list, which has zero items and therefore opens
                // the selection list with the empty text.
                ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao);
            }
            catch (Exception e)
            {
                InformacaoPesquisa = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
            }
        }

        /// <summary>
        /// Exactly one result is selected directly; zero or several results open the selection
        /// list, seeded with the typed text.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa)
        {
            var listaProdutoServico = resultado.ToListEmptyWhenNull();
            if (listaProdutoServico.Count == 1)
            {
                SelecionouProdutoServico(listaProdutoServico.FirstOrDefault());
                return;
            }

            // The validator accepts only items whose ProdutoServico.Servico is exactly a
            // ServicoDto; any other pick shows the given message.
            ProdutoServicoCommandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", CallbackSelecaoProdutoServicoCommandParameter,
                new ValidateParameter<ProdutoServicoEmpresaDto>(x => HelperObject.IsExactlyObject<ServicoDto>(x.ProdutoServico.Servico), "Selecione um cadastro do tipo 'Serviço'."));
            ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);
            // The navigation callback is empty; the chosen item comes back through
            // CallbackSelecaoProdutoServicoCommandParameter held by the command parameter.
            _navegar("ProdutoServicoListaView", x => { }, ProdutoServicoCommandParameter.Parametros);
        }

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }

        protected void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico)
        {
            SelecionouProdutoServico(produtoServico);
        }

        /// <summary>
        /// Both selection paths end here, which stores the service and replaces the search text
        /// with the item's ToText.
        /// </summary>
        protected void SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            Servico = produtoServicoEmpresa;
            InformacaoPesquisa = produtoServicoEmpresa.ToText;
        }

        /// <summary>
        /// The whole image file is read into memory; cancelling the dialog returns with no change.
        /// </summary>
        private void CarregarImagem()
        {
            var imagemPath = new OpenFileDialog
            {
                FileName = ("") != null ? "" : "",
                Title = "Selecione uma imagem",
                Filter = "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png"
            };

            if (imagemPath.ShowDialog() != DialogResult.OK) return;


            var imagemBitMap = HelperImage.ToBitmapSource(File.ReadAllBytes(imagemPath.FileName));
            // The new image is labelled with the current date and time in the DataHoraSegundos
            // format.
            Imagens.Adicionar(new ImagemViewModel(imagemBitMap, imagemPath.FileName, HelperDate.FormatarData(DateTime.Now, FormatoData.DataHoraSegundos)));
        }


        /// <summary>
        /// Removed images are kept in ImagensExcluidas rather than discarded, so both collections
        /// change together.
        /// </summary>
        private void RemoverImagem(ImagemViewModel obj)
        {
            Imagens.Remover(obj);
            ImagensExcluidas.Adicionar(obj);
        }

        private void CarregarArquivo()
        {
            var arquivoPath = new OpenFileDialog
            {
                FileName = ("") != null ? "" : "",
                Title = "Selecione um arquivo",
                Filter = "Pdf Files (*.pdf)|*.pdf|Arquivos de texto (*.txt)|*.txt",
            };

            if (arquivoPath.ShowDialog() != DialogResult.OK) return;

            // The file content is held as a Base64 string; AbrirAnexoArquivo decodes it back to
            // bytes before writing it out.
            var arquivoString = Convert.ToBase64String(File.ReadAllBytes(arquivoPath.FileName));

            // Hyphens are stripped from the short name, so "laudo-01.pdf" is stored as
            // "laudo01.pdf", while the full path is kept as selected.
            Arquivos.Adicionar(new ArquivoViewModel(arquivoString, arquivoPath.FileName, arquivoPath.SafeFileName.Replace("-", ""), HelperDate.FormatarData(DateTime.Now, FormatoData.DataHoraSegundos)));
        }

        private void RemoverArquivo(ArquivoViewModel obj)
        {
            Arquivos.Remover(obj);
            ArquivosExcluidos.Adicionar(obj);
        }

        /// <summary>
        /// The server call runs on a new thread while the loader is shown; the loader is hidden on
        /// both success and failure, and the images are added from that thread.
        /// </summary>
        private void ObterImagens(string hospedagemReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo imagens...");

            new System.Threading.Thread(() =>
            {
                try
                {
                    var result = DadosSistema.GetService()
                        .Canal<IHospedagemModuleService, ImagemHospedagemDto[]>(x =>
                            x.ObterImagemHospedagem(hospedagemReferencia));

                    if (result.Any())
                    {
                        foreach (var imagemHospedagemDto in result)
                        {
                            Imagens.Adicionar(new ImagemViewModel(imagemHospedagemDto));
                        }
                    }
                    LoaderProcessoService.EsconderLoader();
                }
                catch (Exception e)
                {
                    LoaderProcessoService.EsconderLoader();
                    DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                }
            }).Start();
        }

        /// <summary>
        /// Same pattern as ObterImagens, but for file attachments added to Arquivos.
        /// </summary>
        private void ObterArquivos(string hospedagemReferencia)
        {
            LoaderProcessoService.MostrarLoader("Obtendo arquivos...");

            new System.Threading.Thread(() =>
            {
                try
                {
                    var result = DadosSistema.GetService()
                        .Canal<IHospedagemModuleService, ArquivoHospedagemDto[]>(x =>
                            x.ObterArquivoHospedagem(hospedagemReferencia));

                    if (result.Any())
                    {
                        foreach (var arquivoHospedagemDto in result)
                        {
                            Arquivos.Adicionar(new ArquivoViewModel(arquivoHospedagemDto));
                        }
                    }
                    LoaderProcessoService.EsconderLoader();
                }
                catch (Exception e)
                {
                    LoaderProcessoService.EsconderLoader();
                    DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                }
            }).Start();
        }

        private void AbrirAnexoImagem(ImagemViewModel obj)
        {
            // Attachments are written to a Temp folder inside the executable's directory, created
            // on first use.
            var path = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");

            if (!Directory.Exists(path))
            {
                DirectoryInfo diInfo = Directory.CreateDirectory(path);
                diInfo.Attributes = FileAttributes.Directory;
            }

            // CaminhoAnexo yields null when the stored name cannot resolve to a file directly
            // inside that folder, and nothing is written.
            var caminhoImagem = CaminhoAnexo(path, obj.FileName);

            if (caminhoImagem == null)
            {
                DialogoFactory.MostrarDialogoConfirma($"Ocorreu um erro ao salvar a imagem na pasta {path}");
                return;
            }

            try
            {
                // A write failure only shows the message; the method then continues to
                // Process.Start.
                File.WriteAllBytes(caminhoImagem, obj.Imagem.ToArrayByte());
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma($"Ocorreu um erro ao salvar a imagem na pasta {path}");
            }

            // Process.Start opens the written file with whatever program the shell associates with
            // its extension.
            Process.Start(caminhoImagem);
        }

        /// <summary>
        /// Keeps only the name part of nomeArquivo and accepts the result only when it resolves
        /// directly inside pasta. For pasta "C:\App\Temp", the name "x\a.pdf" gives
        /// "C:\App\Temp\a.pdf", which is accepted, while ".." resolves to "C:\App", whose parent is
        /// not the folder, so the result is null. A name ending in a separator has an empty file
        /// name and also returns null.
        /// </summary>
        private static string CaminhoAnexo(string pasta, string nomeArquivo)
        {
            var nome = Path.GetFileName(nomeArquivo);
            if (string.IsNullOrEmpty(nome)) return null;

            var caminho = Path.GetFullPath(Path.Combine(pasta, nome));
            // The trailing separator is trimmed because GetDirectoryName returns the parent
            // without one, and the comparison ignores case.
            var pastaCompleta = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            return string.Equals(Path.GetDirectoryName(caminho), pastaCompleta, StringComparison.OrdinalIgnoreCase) ? caminho : null;
        }

        private void AbrirAnexoArquivo(ArquivoViewModel obj)
        {
            var path = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");

            if (!Directory.Exists(path))
            {
                DirectoryInfo diInfo = Directory.CreateDirectory(path);
                diInfo.Attributes = FileAttributes.Directory;
            }

            var caminhoArquivo = CaminhoAnexo(path, obj.FileName);

            if (caminhoArquivo == null)
            {
                DialogoFactory.MostrarDialogoConfirma($"Ocorreu um erro ao salvar arquivo na pasta {path}");
                return;
            }

            try
            {
                // Decoding is inside the try, so invalid Base64 produces the same save-error
                // message.
                var arquivoBase64 = Convert.FromBase64String(obj.Arquivo);

                File.WriteAllBytes(caminhoArquivo, arquivoBase64);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma($"Ocorreu um erro ao salvar arquivo na pasta {path}");
            }

            Process.Start(caminhoArquivo);
        }


        /// <summary>
        /// Saving is allowed when a free room is selected, the situation code is not 6, Servico is
        /// not the null object and ExibirSelecionarQuartoPreco is true; otherwise it is allowed
        /// only for situation codes 8, 4 or 9.
        /// </summary>
        private bool PodeGravar()
        {
            if (QuartosLivres.Any(x => x.IsSelecionado) && SituacaoHospedagem?.ItemSelecionado?.Codigo != 6 && HelperObject.IsNot<ProdutoServicoEmpresaDtoNull>(Servico) && ExibirSelecionarQuartoPreco) return true;

            return SituacaoHospedagem.ItemSelecionado.Codigo.Equals(8)
                || SituacaoHospedagem.ItemSelecionado.Codigo.Equals(4)
                || SituacaoHospedagem.ItemSelecionado.Codigo.Equals(9);
        }

        /// <summary>
        /// The numbering sequence is shown only while the lodging has not yet been persisted.
        /// </summary>
        public bool SequenciaNumeracaoVisivel => HospedagemDto.IsTransient();

        /// <summary>
        /// True for the duration of Gravar; the finally block resets it on success, failure and the
        /// early return.
        /// </summary>
        public bool Gravando
        {
            get { return GetProperty(() => Gravando); }
            set { SetProperty(() => Gravando, value); }
        }

        /// <summary>
        /// The order matters: confirm the rooms, ensure a real DTO, build the lodgings, then
        /// refresh the left panel and finally clear the form.
        /// </summary>
        public async Task Gravar()
        {
            try
            {
                Gravando = true;

                // Confirmation is asked only when more than one room is selected; any answer other
                // than Yes returns early, which still resets Gravando but leaves the client and
                // right panel as they were.
                if (QuartosLivres.Count(x => x.IsSelecionado) > 1)
                {
                    var listaQuartosSelecionados = string.Join("\n", QuartosLivres.Where(q => q.IsSelecionado).Select(q => q.Key));

                    var result = DialogoFactory.MostrarDialogoSimNao(
                        $"Deseja hospedar nos seguintes quartos:\n{listaQuartosSelecionados}?");

                    if (result != MessageBoxResult.Yes) return;
                }

                // A null-object DTO is swapped for a fresh HospedagemDto before
                // AtualizarHospedagemDto fills it.
                if (HelperObject.Is<HospedagemDtoNull>(HospedagemDto))
                    HospedagemDto = new HospedagemDto();

                var hospedagens = await AtualizarHospedagemDto();

                // A new lodging goes straight to AtualizarPainelEsquerdo with the built list; an
                // existing one is sent to AtualizarHospedagem and the active left panel is
                // refreshed with the server's reply.
                if (HospedagemDto.IsTransient())
                {
                    AtualizarPainelEsquerdo(hospedagens);
                }
                else if (HelperObject.Is<PainelEsquerdoMapaQuartos>(_seletorEsquerdo.Painel))
                {
                    var painelEsquerdoMapaQuartos = _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>();
                    var hospedagem = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AtualizarHospedagem(HospedagemDto));
                    painelEsquerdoMapaQuartos.Atualizar(hospedagem);

                    // After the room map is updated, the list panel's search is also run with 1,
                    // so both left views reflect the change.
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
                }
                else
                {
                    var painelEsquerdoListaQuartos = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>();
                    var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AtualizarHospedagem(HospedagemDto));
                    painelEsquerdoListaQuartos.AtualizarHospedagem(hospedagemDto);
                }
            }
            catch (Exception exception)
            {
                // The exception is shown and then rethrown, so the form-clearing lines after the
                // finally block do not run.
                exception.ShowLastException();
                throw;
            }
            finally
            {
                Gravando = false;
            }

            // Reached only after a save that was neither cancelled nor failed: the client resets
            // to the null object and the right-hand selector steps back.
            Cliente = new PessoaDtoNull();
            _seletorDireito.VoltarTudo();
        }
    }
}
