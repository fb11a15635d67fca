/*
 * Edits the image and document attachments of a contract DTO. ProjectedAsViewModel fills the
 * Imagens and Arquivos lists from the DTO's Anexos and copies the DTO's AnexosExluidos into the
 * excluded lists. It then starts two background threads that fetch more attachments from the
 * service and merge them on the main thread, skipping duplicates and names already excluded.
 * Commands let the user add files through a dialog, remove them (moving them to the excluded
 * lists), or write a copy to a Temp folder next to the executable and open it. AtualizarDto writes
 * the current and excluded lists back into the DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
	public class GestaoContratoAnexosViewModel
		: ViewModelDtoBase<GestaoContratoDto>
	{
		/// <summary>
		/// Used only to open channels to IGestaoContratoModuleService in the two background
		/// fetches.
		/// </summary>
		private readonly IWService _service;
		/// <summary>
		/// Holds images the user removed plus those the DTO already listed as excluded;
		/// AtualizarDto sends them back with only FileName and IsImage set.
		/// </summary>
		public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();
		/// <summary>
		/// Same role as ImagensExcluidas for non-image files; only FileName is sent back.
		/// </summary>
		public Lista<ArquivoViewModel> ArquivosExcluidos { get; set; } = new Lista<ArquivoViewModel>();

		public GestaoContratoAnexosViewModel(GestaoContratoDto dto, IWService service)
			: base(dto)
		{
			_service = service;
			CarregarImagemCommand = new DelegateCommand(CarregarImagem);
			CarregarArquivoCommand = new DelegateCommand(CarregarArquivo);
			RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
			RemoverArquivoCommand = new DelegateCommand<ArquivoViewModel>(RemoverArquivo);
			AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
			AbrirAnexoArquivoCommand = new DelegateCommand<ArquivoViewModel>(AbrirAnexoArquivo);
		}

		public bool IsImage;

		private void CarregarImagem()
		{
			var dialog = new OpenFileDialog
			{
				FileName = "",
				Title = "Selecione uma imagem",
				Filter = "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png"
			};

			// Cancelling the dialog leaves the list unchanged.
			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			// The whole file is read into memory; the full path is kept as FileName, and
			// CaminhoAnexo later takes only its name part.
			BitmapSource imagem = HelperImage.ToBitmapSource(File.ReadAllBytes(dialog.FileName));
			Imagens.Adicionar(new ImagemViewModel(imagem, dialog.FileName,
				Format: HelperDate.FormatarData(DateTime.Now, FormatoData.DataHora)));
		}

		/// <summary>
		/// Removal is recorded, not just dropped, so AtualizarDto can report the image as deleted.
		/// </summary>
		private void RemoverImagem(ImagemViewModel obj)
		{
			Imagens.Remover(obj);
			ImagensExcluidas.Adicionar(obj);
		}

		public Lista<ImagemViewModel> Imagens
		{
			get { return GetProperty(() => Imagens); }
			set { SetProperty(() => Imagens, value); }
		}

		private void CarregarArquivo()
		{
			var dialog = new OpenFileDialog
			{
				FileName = "",
				Title = "Selecione um arquivo",
				Filter = "Arquivos (*.pdf;*.txt;*.doc;*.docx)|*.pdf;*.txt;*.doc;*.docx|Pdf Files (*.pdf)|*.pdf|Arquivos de texto (*.txt)|*.txt|Documentos do Word (*.doc;*.docx)|*.doc;*.docx"
			};

			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			// File content is kept as a Base64 string; AbrirAnexoArquivo decodes it back with
			// FromBase64String, and ObterArquivos compares these strings to find duplicates.
			var arquivo = Convert.ToBase64String(File.ReadAllBytes(dialog.FileName));
			
			// The third argument is the name without its path, with hyphens removed, e.g.
			// "contrato-2.pdf" becomes "contrato2.pdf".
			Arquivos.Adicionar(new ArquivoViewModel(arquivo, dialog.FileName, dialog.SafeFileName.Replace("-", ""), 
				HelperDate.FormatarData(DateTime.Now, FormatoData.DataHora)));
		}

		/// <summary>
		/// Moves the file to ArquivosExcluidos so it goes out in AnexosExluidos.
		/// </summary>
		private void RemoverArquivo(ArquivoViewModel obj)
		{
			Arquivos.Remover(obj);
			ArquivosExcluidos.Adicionar(obj);
		}

		public Lista<ArquivoViewModel> Arquivos
		{
			get { return GetProperty(() => Arquivos); }
			set { SetProperty(() => Arquivos, value); }
		}

		public override void ProjectedAsViewModel()
		{
			// Excluded entries carry no image, only name and date, because AtualizarDto uses only
			// their names.
			ImagensExcluidas.Adicionar(Dto.AnexosExluidos.Where(anexos => anexos.IsImage).Select(
				anexo => new ImagemViewModel(null, anexo.FileName, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHora))));

			Imagens = new Lista<ImagemViewModel>();
			foreach (AnexoContratoDto anexo in Dto.Anexos.Where(x => x.IsImage))
			{
				// Images stored in the DTO are compressed, so they are decompressed before being
				// turned into a BitmapSource.
				BitmapSource imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(anexo.Image));
				Imagens.Adicionar(new ImagemViewModel(imagem, string.Empty,
					Format: HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHora)));
			}
			// Runs after the local list is built, because the fetch checks Imagens to skip images
			// already shown.
			this.ObterImagens(Dto.Id);


			ArquivosExcluidos.Adicionar(Dto.AnexosExluidos.Where(x => !x.IsImage).Select(
				anexo => new ArquivoViewModel(null, anexo.FileName, null, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHora))));

			Arquivos = new Lista<ArquivoViewModel>();
			foreach (AnexoContratoDto anexos in Dto.Anexos.Where(x => !x.IsImage))
			{
				// Content from the DTO is taken as is, with empty file names.
				Arquivos.Adicionar(new ArquivoViewModel(anexos.Arquivo, string.Empty, string.Empty,
				Format: HelperDate.FormatarData(anexos.DataCriacao, FormatoData.DataHora)));
			}
			this.ObterArquivos(Dto.Id);
		}

		private void ObterImagens(string contratoEmpresaReferencia)
		{
			LoaderProcessoService.MostrarLoader("Obtendo imagens...");

			// Because the lambda is async, the new thread ends at the first await and the rest
			// resumes elsewhere; every list or UI change therefore goes through
			// ThreadPrincipal.Executar.
			new Thread(async () =>
			{
				try
				{
					var imagens = await _service.Canal<IGestaoContratoModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<AnexoContratoDto>>>(service =>
							service.ObterImagens(contratoEmpresaReferencia));

					ThreadPrincipal.Executar(() =>
					{
						foreach (var item in imagens)
						{
							var adicionar = new ImagemViewModel(
								imagem: HelperImage.ToBitmapSource(item.Image),
								fileName: item.FileName,
								Format: HelperDate.FormatarData(item.DataCriacao, FormatoData.DataHora));

							// Duplicates are found by comparing the byte arrays of both bitmaps,
							// so an identical picture under another name is still skipped.
							if (!Imagens.Existe(x => HelperImage.ToArrayByte(x.Imagem).SequenceEqual(HelperImage.ToArrayByte(adicionar.Imagem))))
							{
								// Only names in the DTO's AnexosExluidos are checked, so an image
								// deleted earlier is not shown again when the server still returns
								// it.
								var contem = item.FileName.In(Dto.AnexosExluidos.Where(x => x.IsImage).Select(anexos => anexos.FileName).ToArray());

								if (!contem)
									Imagens.Adicionar(adicionar);
							}
						}
					});
				}
				catch (Exception ex)
				{
					// Errors are shown on the main thread; the loader is still hidden by the
					// finally block.
					ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex, capturarMensagemDaExcecaoAutomaticamente: false, manterMensagemPadrao: false));
				}
				finally
				{
					// Hides the loader whether the fetch succeeded or failed.
					ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
				}
			}).Start();
		}

		private void ObterArquivos(string contratoReferencia)
		{
			LoaderProcessoService.MostrarLoader("Obtendo arquivos...");

			new Thread(async () =>
			{
				try
				{
					var arquivos = await _service.Canal<IGestaoContratoModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<AnexoContratoDto>>>(service =>
							service.ObterArquivos(contratoReferencia));

					ThreadPrincipal.Executar(() =>
					{
						foreach (var item in arquivos)
						{
							var adicionar = new ArquivoViewModel(
								arquivo: item.Arquivo,
								fileName: item.FileName,
								NomeArquivo: item.NomeArquivo,
								Format: HelperDate.FormatarData(item.DataCriacao, FormatoData.DataHora));

							// Duplicates are found by exact equality of the Base64 content
							// strings.
							if (!Arquivos.Existe(x => x.Arquivo.SequenceEqual(adicionar.Arquivo)))
							{
								// Same exclusion check as for images, against the non-image names
								// in AnexosExluidos.
								var contem = item.FileName.In(Dto.AnexosExluidos.Where(x => !x.IsImage).Select(anexo => anexo.FileName).ToArray());

								if (!contem)
									Arquivos.Adicionar(adicionar);
							}
						}
					});
				}
				catch (Exception ex)
				{
					ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex, capturarMensagemDaExcecaoAutomaticamente: false, manterMensagemPadrao: false));
				}
				finally
				{
					ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
				}
			}).Start();
		}

		private void AbrirAnexoImagem(ImagemViewModel obj)
		{
			// The Temp folder sits beside the running executable and is created on first use.
			string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "Temp");
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path).Attributes = FileAttributes.Directory;

			// A file with the same name already in Temp is overwritten.
			string destino = CaminhoAnexo(path, obj.FileName);
			try
			{
				File.WriteAllBytes(destino, HelperImage.ToArrayByte(obj.Imagem));
			}
			catch (Exception)
			{
				DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar a imagem na pasta " + path,
					false);
			}
			// Opens the file with the program the system associates with its extension; this line
			// is reached after the catch as well.
			System.Diagnostics.Process.Start(destino);
		}
		private void AbrirAnexoArquivo(ArquivoViewModel obj)
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "Temp");
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path).Attributes = FileAttributes.Directory;

			string destino = CaminhoAnexo(path, obj.FileName);
			try
			{
				// Reverses the Base64 encoding done in CarregarArquivo.
				var bytes = Convert.FromBase64String(obj.Arquivo);
				File.WriteAllBytes(destino, bytes);
			}
			catch (Exception)
			{
				DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar arquivo na pasta " + path,
					false);
			}
			System.Diagnostics.Process.Start(destino);
		}

		/// <summary>
		/// Keeps only the name part, e.g. folder "X\Temp" and "C:\docs\a.pdf" give "X\Temp\a.pdf".
		/// </summary>
		private static string CaminhoAnexo(string pasta, string fileName)
		{
			return System.IO.Path.Combine(pasta, System.IO.Path.GetFileName(fileName));
		}

		/// <summary>
		/// A dto that is not a GestaoContratoDto is left untouched. Images are compressed again for
		/// storage, and files keep their Base64 content and NomeArquivo. Excluded entries carry
		/// names only. Union joins images and files and drops items that are equal under the DTO's
		/// equality.
		/// </summary>
		public override void AtualizarDto<T>(ref T dto)
		{
			var castDto = dto as GestaoContratoDto;
			if (castDto == null)
				return;

			var incluidos = Imagens.Itens
				.Select(x => new AnexoContratoDto { FileName = x.FileName, Image = HelperImage.Compress(x.Imagem), IsImage = true })
				.ToListEmptyWhenNull();

			var incluidosExcluidos = ImagensExcluidas.Itens
				.Select(x => new AnexoContratoDto { FileName = x.FileName, IsImage = true })
				.ToListEmptyWhenNull();

			var arquivosIncluidos = Arquivos.Itens
				.Select(x => new AnexoContratoDto { FileName = x.FileName, Arquivo = x.Arquivo, NomeArquivo = x.NomeArquivo })
				.ToListEmptyWhenNull();

			var arquivosExcluidos = ArquivosExcluidos.Itens
				.Select(x => new AnexoContratoDto { FileName = x.FileName })
				.ToListEmptyWhenNull();

			castDto.Anexos = incluidos.Union(arquivosIncluidos);
			castDto.AnexosExluidos = incluidosExcluidos.Union(arquivosExcluidos);

			// Passes the updated DTO on so the base class can apply its own updates.
			base.AtualizarDto(ref castDto);
		}

		/// <summary>
		/// The load commands take no parameter; the remove and open commands below receive the
		/// selected item from the view.
		/// </summary>
		public ICommand CarregarImagemCommand { get; set; }
		public ICommand CarregarArquivoCommand { get; set; }
		public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }
		public ICommand<ArquivoViewModel> RemoverArquivoCommand { get; set; }
		public ICommand AbrirAnexoImagemCommand { get; set; }
		public ICommand AbrirAnexoArquivoCommand { get; set; }
	}
}
