/*
 * Lists the animals linked to a person as cards with display fields. On projection it creates an
 * empty list and starts the load without awaiting it, so cards appear only once the service call
 * completes. Each AnimalDto returned by the animal service becomes an AnimalViewModel: its image
 * is decompressed and converted to a BitmapSource, and its species, breed, sex and alive status
 * are flattened into strings. Each card also exposes whether the user may update animals.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System;
using IWService = MelriRa.Infrastructure.Crosscutting.Interfaces.IWService;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class AnimaisViewModel : ViewModelBase<PessoaOutrasInformacoesDto>, IViewModelInformacaoAba
    {
        #region Atributos

        private readonly PessoaDto _pessoaDto;
        private readonly IWService _service;

        #endregion

        #region Construtores

        public AnimaisViewModel(PessoaOutrasInformacoesDto dto, PessoaDto pessoaDto, IWService service) 
            : base(dto)
        {
            _pessoaDto = pessoaDto;
            _service = service;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Bound collection of cards; a new instance is assigned on every projection, so cards from
        /// an earlier load are dropped before the new load starts.
        /// </summary>
        public Lista<AnimalViewModel> AnimalViewModel { get { return GetProperty<Lista<AnimalViewModel>>(() => AnimalViewModel); } set { SetProperty<Lista<AnimalViewModel>>(() => AnimalViewModel, value); } }

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            AnimalViewModel = new Lista<AnimalViewModel>();
            // The returned Task is not awaited, so this method returns before the list is filled;
            // cards are added when the awaited service call resumes.
            ObterAnimais(_pessoaDto.Id);
        }

        public async Task<System.Collections.Generic.IEnumerable<AnimalDto>> ObterAnimais(string pessoaReferencia)
        {
            // Awaits the animal service for this person's animals; the loop below then runs on the
            // resumed continuation and adds to the bound list.
            var resultado = await _service.Canal<IAnimalModuleService, Task<System.Collections.Generic.IEnumerable<AnimalDto>>>(service =>
            {
                return service.PesquisarPorPessoa(_pessoaDto.Id);
            });

            // An empty result adds nothing and leaves the list empty; EspecieAnimal and RacaAnimal
            // are dereferenced directly, so each animal must carry both.
            foreach (var animal in resultado)
            {
                // The stored image bytes are decompressed first and only then converted to a
                // bitmap for display.
                AnimalViewModel.Adicionar(new AnimalViewModel
                {
                    AnimalDto = animal,
                    Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(animal.Imagem)),
                    Nome = animal.Nome,
                    DataNascimento = animal.DataNascimento,
                    Especie = animal.EspecieAnimal.Descricao,
                    Raca = animal.RacaAnimal.Descricao,
                    Sexo = animal.Sexo.RetornarDescricao(),
                    Vivo = animal.VivoToText
                });
                // Runs after each addition, so the selection always ends on the first card
                // whatever the number of results.
                AnimalViewModel.PosicionarNoPrimeiro();
            }

            // Returns the same sequence that was mapped into cards, for callers that want the DTOs
            // themselves.
            return resultado;
        }

        #endregion

        #region Implementações

        public ICommand AdicionarCommand { get; set; }

        public ICommand AtualizarCommand { get; set; }

        public string Titulo => "Animais";

        public string SubTitulo => "Animais vinculados";

        public string TituloRelatorio => "Animais";

        public bool Retrato => false;

        public string TagProperty => "AcumuladoProdutosGridControl";

        public string SubTituloRelatorio => _pessoaDto.ToText;

        #endregion
    }

    /// <summary>
    /// Display card for one animal; every property stores its value through BindableBase's
    /// GetProperty/SetProperty, so each change raises a property notification.
    /// </summary>
    public class AnimalViewModel : BindableBase
    {
        #region Propriedades

        /// <summary>
        /// Evaluated on each read, so the update permission is checked against DadosSistema
        /// whenever the view reads the binding.
        /// </summary>
        public bool PodeNavegarAtualizarAnimal
        {
            get
            {
                return DadosSistema.VerificarPermissao<Animal, Atualizar>();
            }
        }

        public AnimalDto AnimalDto { get { return GetProperty<AnimalDto>(() => AnimalDto); } set { SetProperty<AnimalDto>(() => AnimalDto, value); } }
        public BitmapSource Imagem { get { return GetProperty<BitmapSource>(() => Imagem); } set { SetProperty<BitmapSource>(() => Imagem, value); } }
        public string Nome { get { return GetProperty<string>(() => Nome); } set { SetProperty<string>(() => Nome, value); } }
        public DateTime DataNascimento { get { return GetProperty<DateTime>(() => DataNascimento); } set { SetProperty<DateTime>(() => DataNascimento, value); } }
        public string Especie { get { return GetProperty<string>(() => Especie); } set { SetProperty<string>(() => Especie, value); } }
        public string Raca { get { return GetProperty<string>(() => Raca); } set { SetProperty<string>(() => Raca, value); } }
        public string Sexo { get { return GetProperty<string>(() => Sexo); } set { SetProperty<string>(() => Sexo, value); } }
        public string Vivo { get { return GetProperty<string>(() => Vivo); } set { SetProperty<string>(() => Vivo, value); } }

        #endregion
    }
}
