/*
 * Maps an integer commission code to a commission type. Code 2 yields ParcelaRecebida, and every
 * other value, including unknown ones, yields TotalVenda.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores.Comissoes
{
    public class ComissaoFactory
    {
        public virtual TipoComissao Criar(int comissao)
        {
            if (comissao == 2)
                return new ParcelaRecebida();
            else
                return new TotalVenda();
        }
    }
}
