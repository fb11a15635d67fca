/*
 * Supplies the Tipo choice labelled by registration type, identified by code 2.
 */
using Otus.Modulo.RelacionamentoClientes.Localizacoes;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class PorTipoCadastro : Tipo
    {
        public override int Codigo => 2;

        public override string Descricao => @"Tipo de cadastro";
    }
}
