/*
 * Holds a fuel tank's number and fuel name, both fixed at construction, plus a bindable Volume for
 * the operator to fill in.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class EstoqueFisicoCombustivel : BindableBase
    {
        public EstoqueFisicoCombustivel(int numeroTanque, string combustivel)
        {
            NumeroTanque = numeroTanque;
            Combustivel = combustivel;
        }

        public int NumeroTanque { get; }

        public string Combustivel { get; }

        /// <summary>
        /// Validation rejects zero and negative volumes with the message given.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O campo 'Volume' deve ser maior que zero.")]
        public decimal Volume
        {
            get { return GetProperty(() => Volume); }
            set { SetProperty(() => Volume, value); }
        }
    }
}
