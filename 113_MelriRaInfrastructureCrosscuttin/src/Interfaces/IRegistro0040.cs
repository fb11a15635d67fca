/*
 * Contract for a property record: identification codes, name, the same address fields as
 * IRegistro0030, exploitation type, participation share, and its 0045 child list.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistro0040 : IRegistro
    {
        string COD_IMOVEL { get; set; }

        string PAIS { get; set; }

        /// <summary>
        /// Getter only, so implementations fix the currency.
        /// </summary>
        string MOEDA { get; }

        string CAD_ITR { get; set; }

        string CAEPF { get; set; }

        string INSCR_ESTADUAL { get; set; }

        string NOME_IMOVEL { get; set; }

        string ENDERECO { get; set; }

        string NUM { get; set; }

        string COMPL { get; set; }

        string BAIRRO { get; set; }

        string UF { get; set; }

        int COD_MUN { get; set; }

        string CEP { get; set; }

        TipoExploracao TIPO_EXPLORACAO { get; set; }

        decimal PARTICIPACAO { get; set; }

        List<IRegistro0045> Registro0045 { get; set; }

        /// <summary>
        /// The returned record is not kept until it is passed to AdicionarRegistro0045.
        /// </summary>
        IRegistro0045 CriarRegistro0045();

        void AdicionarRegistro0045(IRegistro0045 registro0045);
    }
}
