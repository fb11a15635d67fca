using System;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Security;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Services;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Interfaces.Exceptions;
    using System.Linq.Expressions;
    using System.Windows;

    /// <summary>
    /// Form view model for a product tax-rule query; the base class is bound to the entity and to
    /// the selection view model that lists queries. The class holds only the services and the
    /// command slots the view binds to; nothing in this file assigns the commands, so each stays
    /// null until some other code sets it.
    /// </summary>
    public class ConsultaProdutoIMendesFichaViewModel : FichaBase<ConsultaProdutoIMendes, SelecaoProdutoIMendesViewModel>
    {
        #region Campos
        private readonly IWService _service;
        private readonly IIMendesClientService _iMendesClientService;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        #endregion

        #region Construtor
        /// <summary>
        /// All three services arrive through the constructor and are only stored here. String.Empty
        /// is passed to the base constructor as its single argument.
        /// </summary>
        public ConsultaProdutoIMendesFichaViewModel(IWService service,
            IIMendesClientService iMendesClientService,
            IImpressaoRelatorioService impressaoRelatorioService)
            : base(String.Empty)
        {
            _service = service;
            _iMendesClientService = iMendesClientService;
            _impressaoRelatorioService = impressaoRelatorioService;
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Propriedade que representa o Comando Gerar Simulação. 
        /// </summary>
        public ICommand GerarSimulacaoCommand
        {
            // The lambda names this property to the base class's GetProperty/SetProperty store, so
            // the key is the property name itself; a rename keeps the key in step, which a string
            // literal would not.
            get { return GetProperty<ICommand>(() => GerarSimulacaoCommand); }
            // Setting goes through SetProperty, so a command assigned after the view has bound can
            // reach the binding, provided SetProperty raises change notification.
            set { SetProperty<ICommand>(() => GerarSimulacaoCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando Processar Simulação. 
        /// </summary>
        public ICommand ProcessarSimulacaoCommand
        {
            // Same expression-keyed storage as the other commands; the property named in the
            // lambda must match the property being declared, or the value is read and written
            // under another key.
            get { return GetProperty<ICommand>(() => ProcessarSimulacaoCommand); }
            set { SetProperty<ICommand>(() => ProcessarSimulacaoCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando Avançar
        /// </summary>
        public ICommand AvancarCommand
        {
            get { return GetProperty<ICommand>(() => AvancarCommand); }
            set { SetProperty<ICommand>(() => AvancarCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando ImprimirProdutosConsultados
        /// </summary>
        public ICommand ImprimirProdutosConsultadosCommand
        {
            get { return GetProperty<ICommand>(() => ImprimirProdutosConsultadosCommand); }
            set { SetProperty<ICommand>(() => ImprimirProdutosConsultadosCommand, value); }
        }


        /// <summary>
        /// Propriedade que representa o Comando Voltar
        /// </summary>
        public ICommand VoltarCommand
        {
            get { return GetProperty<ICommand>(() => VoltarCommand); }
            set { SetProperty<ICommand>(() => VoltarCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando Consultar Regras Fiscais de Produtos
        /// </summary>
        public ICommand ConsultarRegrasFiscaisProdutosCommand
        {
            get { return GetProperty<ICommand>(() => ConsultarRegrasFiscaisProdutosCommand); }
            set { SetProperty<ICommand>(() => ConsultarRegrasFiscaisProdutosCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando Consultar Histórico
        /// </summary>
        public ICommand ConsultarHistoricoCommand
        {
            get { return GetProperty<ICommand>(() => ConsultarHistoricoCommand); }
            set { SetProperty<ICommand>(() => ConsultarHistoricoCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando Consultar Produtos Alterados
        /// </summary>
        public ICommand ConsultarProdutosAlteradosCommand
        {
            get { return GetProperty<ICommand>(() => ConsultarProdutosAlteradosCommand); }
            set { SetProperty<ICommand>(() => ConsultarProdutosAlteradosCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando Transferir Produtos Alterados Para Consulta
        /// </summary>
        public ICommand TransferirProdutosAlteradosParaConsultaCommand
        {
            get { return GetProperty<ICommand>(() => TransferirProdutosAlteradosParaConsultaCommand); }
            set { SetProperty<ICommand>(() => TransferirProdutosAlteradosParaConsultaCommand, value); }
        }

        /// <summary>
        /// Propriedade que representa o Comando Processar Produtos. 
        /// </summary>
        public ICommand ProcessarProdutosCommand
        {
            get { return GetProperty<ICommand>(() => ProcessarProdutosCommand); }
            // Each command has both a public getter and setter, so any holder of this view model
            // can replace a command.
            set { SetProperty<ICommand>(() => ProcessarProdutosCommand, value); }
        }
        #endregion

    }
}
