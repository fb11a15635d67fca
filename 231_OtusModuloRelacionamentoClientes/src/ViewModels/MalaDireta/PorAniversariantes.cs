/*
 * Supplies the Tipo choice labelled for birthday customers, identified by code 1.
 */
using Otus.Modulo.RelacionamentoClientes.Localizacoes;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class PorAniversariantes : Tipo
    {
        public override int Codigo => 1;

        public override string Descricao => @"Clientes Aniversariantes";
    }
}
