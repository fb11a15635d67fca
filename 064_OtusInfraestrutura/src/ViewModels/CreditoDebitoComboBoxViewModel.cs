/*
 * Builds a two-item selection list holding a credit entry (code 1) and a debit entry (code 2),
 * then positions the current item from the given code. Each entry's code and description are fixed
 * by its subclass constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels
{
    public class CreditoDebitoComboBoxViewModel : Lista<CreditoDebito>
    {
        public CreditoDebitoComboBoxViewModel(int codigoCreditoDebito)
        {
            Adicionar(new Credito());
            Adicionar(new Debito());

            // A code of zero or less positions on the last item added, which is Debito because it
            // is added second.
            if (codigoCreditoDebito > 0)
            {                
                 Posicionar(x => x.Codigo == codigoCreditoDebito);                
            }
            else
            {
                PosicionarNoUltimo();
            }
        }
    }

    public abstract class CreditoDebito
    {
        protected CreditoDebito(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public int Codigo { get; private set; }
        public string Descricao { get; private set; }
    }

    public class Debito : CreditoDebito
    {
        public Debito() : base(2, "Débito")
        {
        }
    }

    public class Credito : CreditoDebito
    {
        public Credito() : base(1, "Crédito")
        {
        }
    }
}
