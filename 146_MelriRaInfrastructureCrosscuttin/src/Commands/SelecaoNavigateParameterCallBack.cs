/*
 * Wrappers that travel inside navigation parameters and hand a selection back to the caller,
 * either directly or through a service call.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class SelecaoNavigateParameterCallBack<T>
    {
        public SelecaoNavigateParameterCallBack(Action<T> callBack)
        {
            CallBack = callBack;
        }

        public Action<T> CallBack { get; protected set; }
    }

    public class
        SelecaoNavigateParameterCallBack<TResult, TContract, TContractResult> : ISelecaoNavigateParameterCallBack where TResult : class
    {
        private readonly Func<TResult, Func<TContract, TContractResult>> _func;
        private readonly Action<TContractResult> _callBack;

        public SelecaoNavigateParameterCallBack(Func<TResult, Func<TContract, TContractResult>> func,
            Action<TContractResult> callBack)
        {
            _func = func;
            _callBack = callBack;
        }

        public void Executar<TDto>(TDto dto, IWService service)
        {
            // The dto is cast with as, so a dto of any other type reaches _func as null. _func
            // builds the function that is handed to service.Canal, and whatever Canal returns goes
            // to the callback.
            _callBack(service.Canal(_func(dto as TResult)));
        }
    }
}
