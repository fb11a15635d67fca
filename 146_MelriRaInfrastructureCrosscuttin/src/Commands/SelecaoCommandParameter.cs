/*
 * Builds the Prism NavigationParameters that are sent to a selection view. At construction every
 * variant stores the view name and a selection flag, then adds a callback wrapper and a fresh GUID
 * string under "ID". Subclasses append further entries, mostly keyed by the runtime type name of
 * the value they add, so the receiving view must look entries up by those same names.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class SelecaoCommandParameter<T> : ISelecaoCommandParameter
    {
        public NavigationParameters Parametros { get; } = new NavigationParameters();

        public SelecaoCommandParameter(string view, Action<T> callBack, bool podeSelecionar = true)
        {
            View = view;
            PodeSelecionar = podeSelecionar;
            // Type.Name of a generic type drops its type arguments, so the key is
            // "SelecaoNavigateParameterCallBack`1" whatever T is.
            AdicionarParametro(typeof(SelecaoNavigateParameterCallBack<T>).Name, new SelecaoNavigateParameterCallBack<T>(callBack));
            // A new GUID for each instance lets two otherwise identical requests be told apart.
            AdicionarParametro("ID", Guid.NewGuid().ToString());
        }

        public string View { get; protected set; }
        public bool PodeSelecionar { get; protected set; }

        public void AdicionarParametro(string key, object value)
        {
            Parametros.Add(key, value);
        }
    }

    /// <summary>
    /// The class constraint matches the one on the callback wrapper, which casts the selected item
    /// with as.
    /// </summary>
    public class SelecaoCommandParameter<TResult, TContract, TContractResult> : ISelecaoCommandParameter where TResult : class
    {
        public NavigationParameters Parametros { get; } = new NavigationParameters();

        public SelecaoCommandParameter(string view, Func<TResult, Func<TContract, TContractResult>> func, Action<TContractResult> callBack,
            bool podeSelecionar)
        {
            View = view;
            PodeSelecionar = podeSelecionar;
            // Stored under the interface name rather than a type name, so a receiver can find it
            // without knowing the three type arguments.
            AdicionarParametro("ISelecaoNavigateParameterCallBack", new SelecaoNavigateParameterCallBack<TResult, TContract, TContractResult>(func, callBack));
            AdicionarParametro("ID", Guid.NewGuid().ToString());
        }

        public string View { get; }
        public bool PodeSelecionar { get; }

        public void AdicionarParametro(string key, object value)
        {
            Parametros.Add(key, value);
        }
    }

    public class SelecaoPersonalizadoCommandParameter<T> : SelecaoCommandParameter<T>
    {
        public SelecaoPersonalizadoCommandParameter(string view, Action<T> callBack, IParametroPersonalizado parametro) : base(view, callBack)
        {
            // Keyed by the runtime type, so each IParametroPersonalizado implementation lands
            // under its own name; a null parametro throws here.
            AdicionarParametro(parametro.GetType().Name, parametro);
        }
    }

    public class SelecaoValidacaoCommandParameter<T> : SelecaoCommandParameter<T>
    {
        public SelecaoValidacaoCommandParameter(string view, Action<T> callBack, ValidateParameter<T> validate, bool podeSelecionar) :
            base(view, callBack, podeSelecionar)
        {
            // GetType returns the runtime type, so a ValidateParameterPessoa<T> is stored as
            // "ValidateParameterPessoa`1", not as "ValidateParameter`1".
            AdicionarParametro(validate.GetType().Name, validate);
        }

        public SelecaoValidacaoCommandParameter(string view, Action<T> callBack, ValidateParameter<T> validate) : base(view, callBack)
        {
            AdicionarParametro(validate.GetType().Name, validate);
        }
    }

    public class SelecaoValidacaoInformacaoCommandParameter<T> : SelecaoValidacaoCommandParameter<T>
    {
        public SelecaoValidacaoInformacaoCommandParameter(string informacao, string view, Action<T> callBack,
            ValidateParameter<T> validate, bool podeSelecionar) : base(view, callBack, validate, podeSelecionar)
        {
            // Added after the callback, ID and validator entries that the base constructors
            // already stored.
            AdicionarParametro("InformacaoPesquisa", informacao);
        }

        public SelecaoValidacaoInformacaoCommandParameter(string informacao, string view, Action<T> callBack, ValidateParameter<T> validate)
            : base(view, callBack, validate)
        {
            AdicionarParametro("InformacaoPesquisa", informacao);
        }
    }

    public class SelecaoViewModelCommandParameter<T> : SelecaoCommandParameter<T>
    {
        public SelecaoViewModelCommandParameter(string view, Action<T> callBack, string nameViewModel,
            IViewModelBase viewModel, bool podeSelecionar = true) : base(view, callBack, podeSelecionar)
        {
            AdicionarParametro(nameViewModel, viewModel);
        }

        /// <summary>
        /// Passes a do-nothing callback so the callback entry still exists when only a view model
        /// is handed over.
        /// </summary>
        public SelecaoViewModelCommandParameter(string view, string nameViewModel, IViewModelBase viewModel, bool podeSelecionar = true) : base(view, obj => { }, podeSelecionar)
        {
            AdicionarParametro(nameViewModel, viewModel);
        }
    }
}
