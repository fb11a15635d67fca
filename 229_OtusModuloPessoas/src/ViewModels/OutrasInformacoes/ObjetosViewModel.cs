/*
 * Shows the objects owned by a person, lets a user with the add permission navigate to object
 * creation, and builds a parameter for opening the selected object for update. On projection it
 * loads the list synchronously. If editing is allowed at that moment, it subscribes to selection
 * changes so that the update parameter is re-announced for each new selection. The subscription is
 * kept in _disposable and released in Dispose, and without the view permission the list stays
 * empty.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;
using IWService = MelriRa.Infrastructure.Crosscutting.Interfaces.IWService;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class ObjetosViewModel : ViewModelBase<PessoaOutrasInformacoesDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        #region Atributos

        private readonly Action<PessoaDto> _navegarObjeto;
        private readonly PessoaDto _pessoaDto;
        private readonly IWService _service;

        /// <summary>
        /// Selection-change subscription; null until ProjectedAsViewModel subscribes, and set back
        /// to null on Dispose.
        /// </summary>
        private IDisposable _disposable;
        #endregion

        #region Construtores

        public ObjetosViewModel(PessoaOutrasInformacoesDto dto, PessoaDto pessoaDto, IWService service, Action<PessoaDto> navegarObjeto) 
            : base(dto)
        {
            _navegarObjeto = navegarObjeto;
            _pessoaDto = pessoaDto;
            _service = service;
            // Created in the constructor so PodeEditarObjeto and ObterObjetos can use the list
            // before any load.
            Objetos = new Lista<ObjetoDto>();
            AdicionarCommand = new DelegateCommand(NavegarObjeto, PodeNavegarObjeto);
        }

        #endregion

        #region Métodos

        private void NavegarObjeto()
        {
            _navegarObjeto.Invoke(_pessoaDto);
        }

        private bool PodeNavegarObjeto()
        {
            return DadosSistema.VerificarPermissao<Objeto, Adicionar>();
        }

        #region Objetos

        public Lista<ObjetoDto> Objetos { get { return GetProperty<Lista<ObjetoDto>>(() => Objetos); } set { SetProperty<Lista<ObjetoDto>>(() => Objetos, value); } }

        public void ObterObjetos()
        {
            if (DadosSistema.VerificarPermissao<Objeto, Visualizar>() == false)
                return;

            // .Result blocks the calling thread until the service returns the objects.
            var objeto = _service.Canal<IObjetoModuleService, Task<System.Collections.Generic.IEnumerable<ObjetoDto>>>(service =>
            {
                return service.ObterObjetosPorPessoa(_pessoaDto.Id);
            }).Result;

            // Clearing before adding stops repeated loads from duplicating items; the first item
            // is then selected.
            Objetos.Limpar();
            Objetos.Adicionar(objeto);
            Objetos.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Returns null when editing is not allowed; otherwise each read calls the service again
        /// for the full object behind the current selection.
        /// </summary>
        public ISelecaoCommandParameter ObjetoAtualizarParameter
        {
            get
            {
                if (PodeEditarObjeto == false)
                    return null;

                // The parameter carries the view name and the current edit flag; the fetched DTO
                // is attached under the key "ObjetoDto".
                var parameter = new SelecaoCommandParameter<ObjetoDto>("ObjetoFichaAtualizarView", obj => { }, PodeEditarObjeto);
                parameter.AdicionarParametro("ObjetoDto", _service.Canal<IObjetoModuleService, ObjetoDto>(service =>
                {
                    return service.ObterObjetoPorReferencia(Objetos?.ItemSelecionado?.Id);
                }));

                return parameter;
            }
        }

        /// <summary>
        /// True only when the list has items, an item is selected and the user holds the update
        /// permission for objects.
        /// </summary>
        public bool PodeEditarObjeto
        {
            get
            {
                return Objetos.Itens.Any() 
                    && Objetos.ItemSelecionado.IsNotNull()
                    && DadosSistema.VerificarPermissao<Objeto, Atualizar>();
            }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            ObterObjetos();

            // Checked once: if editing is not possible at load time, no subscription is made and
            // later selections never re-announce ObjetoAtualizarParameter.
            if(PodeEditarObjeto)
                _disposable = Objetos.WhenAlterouItemSelecionado.Subscribe(x =>
                {
                    RaisePropertyChanged(() => ObjetoAtualizarParameter);
                });
        }

        #endregion

        #region Propriedades

        public ICommand AdicionarCommand { get; set; }

        public string Titulo { get { return "Objetos"; } }

        public string SubTitulo { get { return "Objetos por pessoa"; } }

        public string SubTituloRelatorio { get { return ""; } }

        public string TituloRelatorio { get { return $"Objetos - {Model.Pessoa.Nome}"; } }

        public string TagProperty { get { return "ObjetosGridControl"; } }

        public bool Retrato { get { return true; } }

        #endregion

        /// <summary>
        /// The subscription is released before the base disposal; the null-conditional covers the
        /// case where no subscription was made.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            _disposable = null;
            base.Dispose();
        }
    }
}
