/*
 * Abstract contract giving each Genero option an integer code and a display description.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos
{
    public abstract class Genero
    {
        public abstract int Codigo { get; }
        public abstract String Descricao { get; }
    }
}
