/*
 * Validator that also records which TipoPessoaCadastro it applies to; when it is passed to
 * SelecaoValidacaoCommandParameter it is keyed by its own runtime type name,
 * "ValidateParameterPessoa`1".
 */
using System;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class ValidateParameterPessoa<T> : ValidateParameter<T>
    {
        public ValidateParameterPessoa(Func<T, bool> validate, string message,
            Enum.TipoPessoaCadastro tipoPessoaCadastro, HorizontalAlignment horizontalContentAlignment = HorizontalAlignment.Center) : base(validate, message, horizontalContentAlignment)
        {
            TipoPessoaCadastro = tipoPessoaCadastro;
        }

        public Enum.TipoPessoaCadastro TipoPessoaCadastro { get; set; }
    }
}
