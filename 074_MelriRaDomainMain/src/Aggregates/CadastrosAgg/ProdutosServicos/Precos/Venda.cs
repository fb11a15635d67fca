/*
 * Sale price that keeps a hash built by ChavePaf with ChavePafPrecoLayout over its own state, so
 * the hash must be recomputed whenever a field it covers changes, as AlterarValor does for Valor.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class Venda : PrecoBase, IHash
    {
        public virtual void SetarChavePaf()
        {
            Hash = new ChavePaf<Venda, ChavePafPrecoLayout>(this).Hash;
        }

        private string _hash;
        public virtual string Hash
        {
            get
            {
                return _hash;
            }
            protected set
            {
                _hash = value;
            }
        }

        public virtual bool ChavePafValida
        {
            get
            {
                var v = new ChavePaf<Venda, ChavePafPrecoLayout>(this);
                return v.IsValid;
            }
        }

        public virtual void ValidarChavePaf(Venda venda)
        {
            var v = new ChavePaf<Venda, ChavePafPrecoLayout>(venda);
            if (!v.IsValid)
                SetarChavePaf();
        }

        public virtual void AlterarValor(decimal valor)
        {
            // Validity is read before Valor changes because afterwards the stored Hash would no
            // longer match; the hash is regenerated only if it was valid, so an already invalid
            // hash stays invalid.
            var chavePafSetada = ChavePafValida;
            Valor = valor;
            if (chavePafSetada) Hash = new ChavePaf<Venda, ChavePafPrecoLayout>(this).Hash;
        }

        public Venda() { }
    }
}
