/*
 * Declares the P7 inventory header contract, carrying company identification, book and page
 * numbers, inventory date, items and the fiscal classification choice, plus a separate footer
 * record.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces 
{
    public interface IInventarioModeloP7 : IRegistro
    {
        List<IItensInventarioModeloP7> Itens { get; set; }

        void AdicionarItem(IItensInventarioModeloP7 item);

        string RazaoSocial { get; set; }
        int NumeroLivro { get; set; }
        int NumeroFolha { get; set; }
        string Ie { get; set; }
        string Cnpj { get; set; }
        DateTime DataInventario { get; set; }

        IInventarioModeloP7Rodape Rodape { get; set; }

        ClassificacaoFiscal ClassificacaoFiscalInventario { get; set; }
    }

    /// <summary>
    /// Footer record that carries only the inventory total it prints.
    /// </summary>
    public interface IInventarioModeloP7Rodape : IRegistro
    {
        decimal Total { get; set; }
    }
}
