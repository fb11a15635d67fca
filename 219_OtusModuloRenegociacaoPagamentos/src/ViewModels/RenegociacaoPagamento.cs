/*
 * Has no data or members and serves as the record type argument FichaBase receives in the ficha
 * view model.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.RenegociacaoPagamentos.ViewModels
{
    public class RenegociacaoPagamento
    {
        public RenegociacaoPagamento()
        {
        }
    }
}
