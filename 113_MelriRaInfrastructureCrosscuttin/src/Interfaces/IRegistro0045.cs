/*
 * Contract for a counterpart of a property, with its type, identifier, name and percentage;
 * COD_IMOVEL has the same name as the parent 0040 property code.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistro0045 : IRegistro
    {
        string COD_IMOVEL { get; set; }

        TipoContraparte TIPO_CONTRAPARTE { get; set; }

        string ID_CONTRAPARTE { get; set; }

        string NOME_CONTRAPARTE { get; set; }

        decimal PERC_CONTRAPARTE { get; set; }
    }
}
