/*
 * Declares one inventory line: date, product code, decimal quantity and value, an enum for
 * possession, and the owner's CNPJ, state registration and state as strings.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro74 : IRegistro
    {
        DateTime DataDoInventario { get; set; }
        string CodigoDoProduto { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorDoProduto { get; set; }
        IndicadorDePropriedade CodigoDePosseDasMercadoriasInventariadas { get; set; }
        string CnpjDoPossuidorProprietario { get; set; }
        string InscricaoEstadualDoPossuidorProprietario { get; set; }
        string UfDoPossuidorProprietario { get; set; }
    }
}
