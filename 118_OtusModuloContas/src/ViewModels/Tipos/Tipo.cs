/*
 * Abstract base for the account type entries in the type combo: each has a numeric code, a label,
 * a projection step and an optional override that writes its fields into the account DTO.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Contas.ViewModels.Tipos
{
    public abstract class Tipo : ViewModelValidationBase
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }

        public abstract void ProjectedAsViewModel();

        protected Tipo(Action<BancoDto> adicionarAbaBoleto)
        {
            AdicionarAbaBoleto = adicionarAbaBoleto;
        }

        public Action<BancoDto> AdicionarAbaBoleto { get; protected set; }

        public virtual void AtualizarDto<TDto>(ref TDto dto)
        {
        }

        public virtual void AtualizarAbaBoleto()
        {
            // By default, the boleto tab receives a BancoDtoNull instead of a bank.
            AdicionarAbaBoleto?.Invoke(new BancoDtoNull());
        }
    }
}
