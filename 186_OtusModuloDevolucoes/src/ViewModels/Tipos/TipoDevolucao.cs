/*
 * Base class for return types: a code, a display label, and the editor view model type that
 * TiposDevolucaoComboboxViewModel creates by reflection.
 */
using System;

namespace Otus.Modulo.Devolucoes.ViewModels.Tipos
{
    public abstract class TipoDevolucao
    {
        public int Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        public abstract Type ViewModel { get; }

        protected TipoDevolucao(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }
    }
}
