using System;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Classe abstrata base para construção de ViewModels do tipo manutenção.
    /// A classe guarda uma instância do tipo Model informado para o tipo TModel, e força a implementação de uma
    /// função para projetar o Model na ViewModel, para que a classe especialista possa determinar como realizar esta função.
    /// A classe base trata todas as propriedades da ViewModel com validação em Excecao, que possibilita notificar
    /// o cliente que esta ViewModel possui inconsistência nos dados.
    /// </summary>
    /// <typeparam name="TModel">Tipo da classe que esta ViewModel representará.</typeparam>
    public abstract class ViewModelBase<TModel> : ViewModelValidationBase, IViewModelBase where TModel : class
    {
        #region Construtores
        /// <summary>
        /// Construtor default da classe, que não requer nenhum parâmetro.
        /// </summary>
        protected ViewModelBase() : this((TModel) Activator.CreateInstance(typeof (TModel)))
        {

        }

        /// <summary>
        /// Construtor com uma instância de Model como parâmetro obrigatório.
        /// </summary>
        /// <param name="model">Instância de Model que esta ViewModel representará.</param>
        protected ViewModelBase(TModel model)
        {
            // The model is not checked for null; ProjectedAsViewModel in derived classes reads it
            // directly.
            Model = model;
        }

        #endregion

        #region Métodos Abstratos
        /// <summary>
        /// Atualiza a coleção de propriedades com os valores contidos na instância de Model.
        /// </summary>
        public abstract void ProjectedAsViewModel();

        #endregion

        #region IViewModel<TModel> Members

        /// <summary>
        /// Instância da classe Model, que esta ViewModel representa.
        /// </summary>
        public TModel Model { get; private set; }

        /// <summary>
        /// Atualiza a instância Model informada na ViewModel.
        /// </summary>
        /// <param name="model">Instância de Model que esta ViewModel representará.</param>
        public void UpdateModel(TModel model)
        {
            // The model is replaced before projection, so ProjectedAsViewModel always reads the
            // new instance.
            Model = model;
            ProjectedAsViewModel();
        }

        /// <summary>
        /// List views use the same projection unless a derived class overrides it.
        /// </summary>
        public virtual void ProjectedAsListaViewModel()
        {
            this.ProjectedAsViewModel();
        }

        /// <summary>
        /// Número sequencial da ViewModel.
        /// </summary>
        public int Indice { get; protected set; }

        /// <summary>
        /// Determina se o número de sequência do Model é ímpar.
        /// </summary>
        public bool IndiceImpar { get; set; } 

        /// <summary>
        /// Seta o índice da ViewModel.
        /// </summary>
        /// <param name="indice">Indice para ser setado na ViewModel</param>
        public void SetarIndice(int indice)
        {
            Indice = indice;
            // Parity is worked out on every call, so a negative index also counts as odd, for
            // example -3 % 2 is -1.
            IndiceImpar = Indice % 2 != 0;
        }
        #endregion
    }

    /// <summary>
    /// Classe abstrata base para construção de ViewModels do tipo manutenção.
    /// A classe guarda uma instância do tipo dto informado para o tipo TDto, e força a implementação de uma
    /// função para projetar o Dto na ViewModel, para que a classe especialista possa determinar como realizar esta função.
    /// A classe base trata todas as propriedades da ViewModel com validação em Excecao, que possibilita notificar
    /// o cliente que esta ViewModel possui inconsistência nos dados.
    /// </summary>
    /// <typeparam name="TDto">Tipo da classe que esta ViewModel representará.</typeparam>
    public abstract class ViewModelDtoBase<TDto> : ViewModelBase<TDto>, IViewModelDtoBase where TDto : class
    {
        #region Construtores

        /// <summary>
        /// Unlike the other parameterless constructors, this leaves Model null, and a derived class
        /// must call UpdateModel before Dto is read.
        /// </summary>
        protected ViewModelDtoBase()
        {
        }

        /// <summary>
        /// Construtor com uma instância de Dto como parâmetro obrigatório.
        /// </summary>
        /// <param name="dto">Instância de Dto que esta ViewModel representará.</param>
        protected ViewModelDtoBase(TDto dto) : base(dto)
        {
        }

        #endregion

        #region Implementação de IViewModelDtoBase

        /// <summary>
        /// Instância da Dto que esta ViewModel está representando.
        /// </summary>
        public TDto Dto
        {
            get
            {
                return Model;
            }
        }

        /// <summary>
        /// Copies identity and audit fields (Id, inclusion date, Ativo, Versao) from the held model
        /// into the given object; it does nothing when either one is not an EntityDto.
        /// </summary>
        public virtual void AtualizarDto<T>(ref T dto) 
        {
            var dtoAtualizado = dto as EntityDto;
            if (dtoAtualizado == null)
                return;            
            var dtoReferencia = Model as EntityDto;
            if (dtoReferencia == null)
                return;

            dtoAtualizado.Id = dtoReferencia.Id;
            dtoAtualizado.DataInclusao = dtoReferencia.DataInclusao;
            dtoAtualizado.Ativo = dtoReferencia.Ativo;
            dtoAtualizado.Versao = dtoReferencia.Versao;
        }
        #endregion
    }

    /// <summary>
    /// Classe abstrata base para construção de ViewModels do tipo manutenção que tenham a propriedade Ativo.
    /// A classe guarda uma instância do tipo dto informado para o tipo TDto, e força a implementação de uma
    /// função para projetar o Dto na ViewModel, para que a classe especialista possa determinar como realizar esta função.
    /// A classe base trata todas as propriedades da ViewModel com validação em Excecao, que possibilita notificar
    /// o cliente que esta ViewModel possui inconsistência nos dados.
    /// </summary>
    /// <typeparam name="TDto">Tipo da classe que esta ViewModel representará.</typeparam>
    public abstract class ViewModelAtivoBase<TDto> : ViewModelDtoBase<TDto>, IViewModelAtivoBase where TDto : class
    {
        #region Construtores

        /// <summary>
        /// Construtor default da classe, que não requer nenhum parâmetro.
        /// </summary>
        protected ViewModelAtivoBase()
            : this((TDto) Activator.CreateInstance(typeof (TDto)))
        {
        }

        /// <summary>
        /// Construtor com uma instância de Dto como parâmetro obrigatório.
        /// </summary>
        /// <param name="dto">Instância de Dto que esta ViewModel representará.</param>
        protected ViewModelAtivoBase(TDto dto) : base(dto)
        {
        }

        #endregion

        #region Implementação de IViewModelAtivoBase
        /// <summary>
        /// Flag que determina se a Dto esta Ativo.
        /// </summary>
        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            set
            {
                // AtivouEvent is raised from the change callback, so it fires only when the value
                // actually changes.
                SetProperty(() => Ativo, value,
                    () =>
                    {
                        OnAtivouEvent(Ativo);
                    });
            }
        }

        public event EventHandler<bool> AtivouEvent;

        protected virtual void OnAtivouEvent(bool args)
        {
            AtivouEvent?.Invoke(this, args);
        }
        #endregion
    }
}
