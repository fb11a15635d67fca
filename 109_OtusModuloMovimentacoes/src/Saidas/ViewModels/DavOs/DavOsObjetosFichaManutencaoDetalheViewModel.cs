/*
 * Edits one object line of a DAV-OS movement: its warranty, defect, diagnosis, the chosen object,
 * custom fields, and image and file attachments. ProjectedAsViewModel copies the
 * MovimentacaoObjetoDto into bindable properties and builds the attachment lists from the DTO. It
 * then starts two background threads that fetch attachments from the service and append those
 * whose names are not already known. Commands add files from disk, move removed items into the
 * excluded lists, or write an attachment to a Temp folder beside the executable and open it.
 * AtualizarDto writes everything back, sending empty image bytes for attachments whose names show
 * they are already stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.CamposPersonalizado;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
	/// <summary>
	/// Detail view model for one object row; Dto is the MovimentacaoObjetoDto held by the base
	/// class.
	/// </summary>
	public class DavOsObjetosFichaManutencaoDetalheViewModel : FichaManutencaoDetalheBase<MovimentacaoObjetoDto>
	{
		#region Contrutores

		/// <summary>
		/// Supplied by the owner to open the object search; it receives the typed text, the
		/// selection callback and the selection parameter.
		/// </summary>
		private readonly Action<string, Action<ObjetoDto>, ISelecaoCommandParameter> _pesquisarObjeto;
		/// <summary>
		/// Parent movement: its Pessoa.Id filters the search and is checked in CallBack, its Id
		/// names stored attachments, and its Personalizado.Tipos define the custom fields.
		/// </summary>
		private readonly MovimentacaoDto _movimentacaoDto;

		public bool IsImage;

		/// <summary>
		/// Holds images removed in this edit plus those the DTO already listed as excluded;
		/// AtualizarDto sends them as AnexosExluidos.
		/// </summary>
		public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();

		public Lista<ArquivoViewModel> ArquivosExcluidos { get; set; } = new Lista<ArquivoViewModel>();

		/// <summary>
		/// With only the dto, the search delegate, the movement and the commands stay unset, and
		/// ProjectedAsViewModel returns right after the custom data.
		/// </summary>
		public DavOsObjetosFichaManutencaoDetalheViewModel(MovimentacaoObjetoDto dto)
			: base(dto)
		{
		}

		/// <summary>
		/// Wires each command to its handler; PesquisarObjetoCommand can always execute.
		/// </summary>
		public DavOsObjetosFichaManutencaoDetalheViewModel(MovimentacaoObjetoDto dto, Action<string, Action<ObjetoDto>, ISelecaoCommandParameter> pesquisarObjeto, MovimentacaoDto movimentacaoDto)
			: base(dto)
		{
			_pesquisarObjeto = pesquisarObjeto;
			_movimentacaoDto = movimentacaoDto;
			RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
			AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
			RemoverArquivoCommand = new DelegateCommand<ArquivoViewModel>(RemoverArquivo);
			AbrirAnexoArquivoCommand = new DelegateCommand<ArquivoViewModel>(AbrirAnexoArquivo);
			CarregarImagemCommand = new DelegateCommand(CarregarImagem);
			CarregarArquivoCommand = new DelegateCommand(CarregarArquivo);
			PesquisarObjetoCommand = new DelegateCommand(PesquisarObjeto, () => true);
		}

		#endregion

		#region Propriedades

		public bool PossuiGarantia
		{
			get { return GetProperty(() => PossuiGarantia); }
			set { SetProperty(() => PossuiGarantia, value); }
		}

		/// <summary>
		/// ProjectedAsViewModel replaces an unset date (DateTime.MinValue) with today.
		/// </summary>
		public DateTime DataGarantia
		{
			get { return GetProperty(() => DataGarantia); }
			set { SetProperty(() => DataGarantia, value); }
		}

		public ObjetoDto Objeto
		{
			get { return GetProperty(() => Objeto); }
			set { SetProperty(() => Objeto, value); }
		}

		public string Diagnostico
		{
			get { return GetProperty(() => Diagnostico); }
			set { SetProperty(() => Diagnostico, value); }
		}

		public string Defeito
		{
			get { return GetProperty(() => Defeito); }
			set { SetProperty(() => Defeito, value); }
		}

		/// <summary>
		/// Text of the search box; after a selection it becomes the object's ToText.
		/// </summary>
		public string InformacaoPesquisa
		{
			get { return GetProperty(() => InformacaoPesquisa); }
			set { SetProperty(() => InformacaoPesquisa, value); }
		}

		public PersonalizadoViewModel PersonalizadoViewModel
		{
			get { return GetProperty(() => PersonalizadoViewModel); }
			set { SetProperty(() => PersonalizadoViewModel, value); }
		}

		/// <summary>
		/// Written back as is by AtualizarDto when no PersonalizadoViewModel was created.
		/// </summary>
		public PersonalizadoDto PersonalizadoDto { get; set; }

		private void PesquisarObjeto()
		{
			// Passes the current search text, so the search starts from what the user typed.
			_pesquisarObjeto(InformacaoPesquisa, CallBack, ObjetoCommandParameter);
		}

	    /// <summary>
	    /// Built anew on each read; it names the list view and passes the movement's person Id
	    /// under "InformacaoPesquisa", so the search is scoped to that person.
	    /// </summary>
	    public SelecaoCommandParameter<ObjetoDto> ObjetoCommandParameter
	    {
	        get
	        {
	            var parametro = new SelecaoCommandParameter<ObjetoDto>("ObjetoListaView", CallBack);
	            parametro.AdicionarParametro("InformacaoPesquisa", _movimentacaoDto.Pessoa.Id);
                return parametro;
	        }
	    }

	    /// <summary>
	    /// Applies the selected object. If the object references a person other than the movement's
	    /// person, the user must confirm, and "No" keeps the current object. An empty or default
	    /// reference skips the check.
	    /// </summary>
	    private void CallBack(ObjetoDto objetoDto)
	    {
            // Não vincular objeto de outra empresa se o mesmo estava sendo atendido com o cliente selecionado.
	        if (HelperString.IsObjectIdDefaultOrEmpty(objetoDto.PessoaReferencia) == false)
            {
                if (_movimentacaoDto.Pessoa.Id.Equals(objetoDto.PessoaReferencia) == false)
                    if (DialogoFactory.MostrarDialogoSimNao("O objeto está vinculado à uma pessoa diferente da selecionada no DAV-OS. Continuar?", false) == MessageBoxResult.No)
                        return;
            }

            Objeto = objetoDto;
			// Shows the chosen object in the search box.
			InformacaoPesquisa = objetoDto.ToText;
		}

		public bool ImagemVisivel
		{
			get { return GetProperty(() => ImagemVisivel); }
			set { SetProperty(() => ImagemVisivel, value); }
		}

		private void CarregarImagem()
		{
			var openFileDialog = new OpenFileDialog
			{
				FileName = "",
				Title = "Selecione as imagens",
				Filter = "Arquivos de imagem (*.bmp;*.jpg;*.jpeg;*.png)|*.bmp;*.jpg;*.jpeg;*.png",
				Multiselect = true
			};
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;

			// Each selected image is resized, and the preview is built from the resized bytes.
			// Bytes keeps that resized data, which AtualizarDto sends.
			foreach (var fileName in openFileDialog.FileNames)
			{
				var imagebytes = RedimensionarImagem.Redimensionar(File.ReadAllBytes(fileName), 1600, 80, false);
				var image = HelperImage.ToBitmapSource(imagebytes, 256);
				// FileName here is the full local path. Because EhAnexoGravado rejects names with
				// directory separators, newly loaded images always send their bytes. The timestamp
				// is stored as text and parsed back by TryToDateTime on save.
				Imagens.Adicionar(new ImagemViewModel(image, fileName, HelperDate.FormatarData(DateTime.Now, FormatoData.DataHoraCompletaSemSeparador))
				{
					Bytes = imagebytes
				});
			}
			ImagemVisivel = true;
		}

		private void RemoverImagem(ImagemViewModel obj)
		{
			// The item moves to the excluded list so its deletion reaches the DTO on save.
			Imagens.Remover(obj);
			ImagensExcluidas.Adicionar(obj);
		}

		public Lista<ImagemViewModel> Imagens
		{
			get { return GetProperty(() => Imagens); }
			set { SetProperty(() => Imagens, value); }
		}

		public bool ArquivoVisivel
		{
			get { return GetProperty(() => ArquivoVisivel); }
			set { SetProperty(() => ArquivoVisivel, value); }
		}

		private void CarregarArquivo()
		{
			var openFileDialog = new OpenFileDialog
			{
				FileName = "",
				Title = "Selecione os arquivos",
				Filter = "Pdf Files (*.pdf)|*.pdf|Arquivos de texto (*.txt)|*.txt",
				Multiselect = true
			};
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;

			foreach (var fileName in openFileDialog.FileNames)
			{
				// The content is kept as a base64 string, which AbrirAnexoArquivo decodes. The
				// display name is the file name with hyphens removed.
				var fileBase64 = Convert.ToBase64String(File.ReadAllBytes(fileName));
				Arquivos.Adicionar(new ArquivoViewModel(fileBase64, fileName, Path.GetFileName(fileName).Replace("-", ""),
					HelperDate.FormatarData(DateTime.Now, FormatoData.DataHoraCompletaSemSeparador)));
			}
			ArquivoVisivel = true;
		}

		private void RemoverArquivo(ArquivoViewModel obj)
		{
			// The item moves to ArquivosExcluidos so its deletion is reported on save.
			Arquivos.Remover(obj);
			ArquivosExcluidos.Adicionar(obj);
		}

		public Lista<ArquivoViewModel> Arquivos
		{
			get { return GetProperty(() => Arquivos); }
			set { SetProperty(() => Arquivos, value); }
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Scalar fields are projected first, so they are filled even when the method returns early
		/// for a missing movement.
		/// </summary>
		public override void ProjectedAsViewModel()
		{
			PossuiGarantia = Dto.PossuiGarantia;
			// Example: a DTO date of DateTime.MinValue shows as today, and any other date shows
			// unchanged.
			DataGarantia = Dto.DataGarantia == DateTime.MinValue ? DateTime.Today : Dto.DataGarantia;
			Objeto = Dto.Objeto;
			InformacaoPesquisa = Dto.Objeto.Descricao;
			Diagnostico = Dto.Diagnostico;
			Defeito = Dto.Defeito;

			// DADOS PERSONALIZADOS
			PersonalizadoDto = Dto.Personalizado.Is<PersonalizadoDtoNull>() ? new PersonalizadoDto() : Dto.Personalizado;

			// Impedir que dê erro em testes unitários.
			if (_movimentacaoDto.IsNull())
				return;

			// Field definitions come from the parent movement; the values stay in the object's own
			// PersonalizadoDto.
			PersonalizadoDto.Tipos = _movimentacaoDto.Personalizado.Tipos;
			PersonalizadoViewModel = new PersonalizadoViewModel(PersonalizadoDto);
			PersonalizadoViewModel.ProjectedAsViewModel();
			
			// Excluded images keep only name and date. Their names make ObterImagens skip them,
			// and AtualizarDto reports them again.
			ImagensExcluidas.Adicionar(Dto.AnexosExluidos.Where(anexo => anexo.IsImage).Select(anexo => new ImagemViewModel(null, anexo.FileName, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHoraCompletaSemSeparador))));
			Imagens = new Lista<ImagemViewModel>();
			foreach (var anexo in Dto.Anexos.Where(x => x.IsImage))
			{
				// Stored images are compressed, so they are decompressed before display. These
				// entries get an empty FileName.
				var imageByte = HelperImage.Decompress(anexo.Image);
				var image = HelperImage.ToBitmapSource(imageByte, 256);
				Imagens.Adicionar(new ImagemViewModel(image, string.Empty, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHoraCompletaSemSeparador))
				{
					Bytes = imageByte
				});
				// Set inside the loop, so the image area stays hidden when the DTO has no images.
				ImagemVisivel = true;
			}

            // Called after Imagens is built, because the fetch skips names already in that list.
            ObterImagens(_movimentacaoDto.Id, Dto.Objeto.Id);

            // Same handling for non-image attachments: the excluded ones keep their name and date,
            // and the others come in with their base64 content.
            ArquivosExcluidos.Adicionar(Dto.AnexosExluidos.Where(x => !x.IsImage).Select(anexo => new ArquivoViewModel(null, anexo.FileName, null, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHoraCompletaSemSeparador))));
			Arquivos = new Lista<ArquivoViewModel>();
			foreach (var anexo in Dto.Anexos.Where(x => !x.IsImage))
			{
				Arquivos.Adicionar(new ArquivoViewModel(anexo.Arquivo, string.Empty, anexo.NomeArquivo, HelperDate.FormatarData(anexo.DataCriacao, FormatoData.DataHoraCompletaSemSeparador)));
				ArquivoVisivel = true;
			}
			
            ObterArquivos(_movimentacaoDto.Id, Dto.Objeto.Id);
        }

		/// <summary>
		/// Shows a loader, then calls the service on a new thread. Results are filtered by file
		/// name, ignoring case, against current and excluded images. Example: if the server returns
		/// "A.png" and "b.png" and Imagens holds "a.png", only "b.png" is added.
		/// </summary>
		private void ObterImagens(string davOsReferencia, string objetoReferencia)
		{
			LoaderProcessoService.MostrarLoader("Obtendo imagens...");

			
            new System.Threading.Thread(async () =>
            {
                try
                {
                    var anexos = await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>(service => service.ObterImagens(davOsReferencia, objetoReferencia));
                    var conhecidos = new HashSet<string>(
                        Imagens.Itens.Select(x => x.FileName)
                        .Concat(Dto.AnexosExluidos.Where(x => x.IsImage).Select(x => x.FileName)),
                        StringComparer.OrdinalIgnoreCase);

                    var novas = anexos.Where(dto => !conhecidos.Contains(dto.FileName)).Select(dto => new ImagemViewModel(HelperImage.ToBitmapSource(dto.Image, 256), dto.FileName,
					HelperDate.FormatarData(dto.DataCriacao, FormatoData.DataHoraCompletaSemSeparador))
					{
						Bytes = dto.Image
					}).ToList();

                    // The collection and the visibility flag change only on the main thread; an
                    // empty result leaves ImagemVisivel as it was.
                    ThreadPrincipal.Executar(() =>
                    {
                        if (novas.Any() == false)
                            return;
                        Imagens.Adicionar(novas);
                        ImagemVisivel = true;
                    });
			    }
			    catch (Exception e)
			    {
				    // Errors are shown to the user on the main thread and not rethrown.
				    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
			    }
			    finally
			    {
				    // Runs whether the fetch succeeded or failed, so the loader is always hidden.
				    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
			    }
            }).Start();
			
		}

		/// <summary>
		/// Same flow as ObterImagens, for file attachments, filtered against Arquivos and the
		/// non-image excluded names.
		/// </summary>
		private void ObterArquivos(string davOsReferencia, string objetoReferencia)
		{
            LoaderProcessoService.MostrarLoader("Obtendo arquivos...");

			new System.Threading.Thread(async () =>
			{
				try
				{
					var anexos = await DadosSistema.GetService().Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<IEnumerable<AnexoObjetoDto>>>(service => service.ObterArquivos(davOsReferencia, objetoReferencia));
					var conhecidos = new HashSet<string>(
						Arquivos.Itens.Select(x => x.FileName)
						.Concat(Dto.AnexosExluidos.Where(x => !x.IsImage).Select(x => x.FileName)),
						StringComparer.OrdinalIgnoreCase);

					var novas = anexos.Where(dto => !conhecidos.Contains(dto.FileName)).Select(dto => new ArquivoViewModel(dto.Arquivo, dto.FileName, dto.NomeArquivo, HelperDate.FormatarData(dto.DataCriacao, FormatoData.DataHoraCompletaSemSeparador))).ToList();

					ThreadPrincipal.Executar(() =>
					{
						if (novas.Any() == false)
							return;
						Arquivos.Adicionar(novas);
						ArquivoVisivel = true;
					});
				}
				catch (Exception e)
				{
					ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
				}
				finally
				{
					ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
				}
			}).Start();

		}

        /// <summary>
        /// Prefers the kept Bytes; a null or zero-length array falls back to compressing the
        /// displayed bitmap.
        /// </summary>
        private static byte[] ObterBytesParaEnvio(ImagemViewModel imagem)
        {
            return imagem.Bytes.IsNotNull() && imagem.Bytes.Length > 0 ? imagem.Bytes : HelperImage.Compress(imagem.Imagem);
        }

        /// <summary>
        /// True only for a non-empty prefix, a name that starts with it, and a name with no
        /// directory separator. Example: with prefix "10-7-", "10-7-foto.png" is true and a local
        /// path such as "C:\fotos\10-7-x.png" is false.
        /// </summary>
        private static bool EhAnexoGravado(string prefixo, string fileName)
        {
            return string.IsNullOrEmpty(prefixo) == false && string.IsNullOrEmpty(fileName) == false && fileName.StartsWith(prefixo) && fileName.IndexOf(Path.DirectorySeparatorChar) < 0 && fileName.IndexOf(Path.AltDirectorySeparatorChar) < 0;
        }

        public override void AtualizarDto<T>(ref T dto)
		{
			// The generic dto is cast, so callers must pass a MovimentacaoObjetoDto.
			var objetoDto = dto as MovimentacaoObjetoDto;

			objetoDto.DataGarantia = DataGarantia;
			objetoDto.PossuiGarantia = PossuiGarantia;
			objetoDto.Defeito = Defeito;
			objetoDto.Diagnostico = Diagnostico;
			objetoDto.Objeto = Objeto;
			// Custom data comes from the view model when one exists, otherwise the projected
			// PersonalizadoDto is used unchanged.
			objetoDto.Personalizado = PersonalizadoViewModel.IsNull() ? PersonalizadoDto : PersonalizadoViewModel.ObterDto();

            // Stored attachments are named "movementId-objectId-"; without a movement the prefix
            // is empty, so no image counts as stored.
            var prefixoGravado = _movimentacaoDto.IsNull() ? string.Empty : string.Format("{0}-{1}-", _movimentacaoDto.Id, Objeto.Id);

			// Stored images are sent with a zero-length Image, so only their name travels, while
			// other images carry their bytes. Imagens is null when projection returned early,
			// giving an empty list.
			var anexos = Imagens.IsNull()
				? new List<AnexoObjetoDto>()
                : Imagens.Itens.Select(x => new AnexoObjetoDto
				{
					FileName = x.FileName,
                    Image = EhAnexoGravado(prefixoGravado, x.FileName) ? new byte[0] : ObterBytesParaEnvio(x),
                    IsImage = true,
					DataCriacao = x.DataCriacao.TryToDateTime()
				}).ToListEmptyWhenNull();
			// Excluded images need only a name and the image flag.
			var anexosExluidos = ImagensExcluidas.IsNull()
				? new List<AnexoObjetoDto>()
				: ImagensExcluidas.Itens.Select(x => new AnexoObjetoDto
				{
					FileName = x.FileName,
					IsImage = true,
				}).ToListEmptyWhenNull();

			// Files always carry their base64 content and keep IsImage at its default.
			var arquivos = Arquivos.IsNull()
				? new List<AnexoObjetoDto>()
				: Arquivos.Itens.Select(x => new AnexoObjetoDto
				{
					FileName = x.FileName,
					Arquivo = x.Arquivo,
					NomeArquivo = x.NomeArquivo,
					DataCriacao = x.DataCriacao.TryToDateTime()
				}).ToListEmptyWhenNull();

			var arquivosExcluidos = ArquivosExcluidos.IsNull()
				? new List<AnexoObjetoDto>()
				: ArquivosExcluidos.Itens.Select(x => new AnexoObjetoDto
				{
					FileName = x.FileName,
					NomeArquivo = x.NomeArquivo.ToStringEmptyWhenNull()
				}).ToListEmptyWhenNull();
			
			// Union also drops entries that AnexoObjetoDto's equality treats as equal.
			objetoDto.Anexos = anexos.Union(arquivos);
			objetoDto.AnexosExluidos = anexosExluidos.Union(arquivosExcluidos);

			// Runs after the attachment fields are set, so the base class sees the final state.
			base.AtualizarDto(ref objetoDto);
		}

		/// <summary>
		/// Writes the image to a Temp folder beside the executable, named by the last segment of
		/// FileName, then opens it with the shell. Bytes are used when present; otherwise the
		/// bitmap is converted.
		/// </summary>
		private void AbrirAnexoImagem(ImagemViewModel obj)
		{
			var dir = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");
			if (Directory.Exists(dir) == false)
				Directory.CreateDirectory(dir).Attributes = FileAttributes.Directory;

            var filePath = Path.Combine(dir, Path.GetFileName(obj.FileName));

            try
            {
                File.WriteAllBytes(filePath, obj.Bytes.IsNotNull() && obj.Bytes.Length > 0 ? obj.Bytes : HelperImage.ToArrayByte(obj.Imagem));
            }
            catch (Exception)
            {
                // A write failure only shows a message with the folder path.
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar a imagem na pasta " + dir);
            }

			Process.Start(filePath);
		}

		/// <summary>
		/// Decodes the base64 content into the same Temp folder and opens it with the shell.
		/// </summary>
		private void AbrirAnexoArquivo(ArquivoViewModel obj)
		{
			var dir = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");
			if (Directory.Exists(dir) == false)
				Directory.CreateDirectory(dir).Attributes = FileAttributes.Directory;

            var filePath = Path.Combine(dir, Path.GetFileName(obj.FileName));

            try
            {
                var fileArray = Convert.FromBase64String(obj.Arquivo);
                File.WriteAllBytes(filePath, fileArray);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Ocorreu um erro ao salvar arquivo na pasta " + dir);
            }

			Process.Start(filePath);
		}

		public override bool Valido
		{
            // The row is valid only when the base rules pass and an object has been chosen, not
            // the null object.
            get { return base.Valido && Objeto.IsNot<ObjetoDtoNull>(); }
		}

		#endregion

		#region ICommands

		/// <summary>
		/// Bound by the view; assigned only in the full constructor.
		/// </summary>
		public ICommand PesquisarObjetoCommand { get; set; }
		public ICommand CarregarImagemCommand { get; set; }
		public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }
		public ICommand AbrirAnexoImagemCommand { get; set; }
		public ICommand CarregarArquivoCommand { get; set; }
		public ICommand<ArquivoViewModel> RemoverArquivoCommand { get; set; }

		public ICommand AbrirAnexoArquivoCommand { get; set; }

        #endregion

		#region Destrutores

		public override void Dispose()
		{
			// The custom-field view model is disposed before the base class cleans up.
			PersonalizadoViewModel?.Dispose();
			base.Dispose();
		}

		#endregion
	}
}
