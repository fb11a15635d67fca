/*
 * Printable-report contract that adds a list of TipoViewModelBase parameters, a detailed
 * description and a settable Favorito flag. Because it extends IDisposable, holders must dispose
 * it.
 */
using System;
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IRelatorioParametros : IViewModelItemImprimirRelatorio, IDisposable
    {
        IList<TipoViewModelBase> Parametros { get; }
        string DescricaoDetalhada { get; }
        bool Favorito { get; set; }
    }
}
