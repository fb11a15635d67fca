/*
 * Base for a mandatory company identification record in PAF-ECF files, holding the CNPJ, the state
 * and municipal registrations and the corporate name. Layout writes REG, then the CNPJ as a
 * 14-wide numeric field, both registrations as 14-wide text fields and the name as 50-wide text,
 * joined without separators.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Formatos = MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.Formatos;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public abstract class RegistroIdentificacaoPessoaBase : Registro
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia { get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; } }

        /// <summary>
        /// Lets derived records start empty and fill the four properties afterwards; Layout formats
        /// whatever values are set at the time it is called.
        /// </summary>
        protected RegistroIdentificacaoPessoaBase() : base() {}

        protected RegistroIdentificacaoPessoaBase(string cnpj, string inscricaoEstadual, string inscricaoMunicipal, string razaoSocial)
        {
            CNPJ                = cnpj;
            InscricaoEstadual   = inscricaoEstadual;
            InscricaoMunicipal  = inscricaoMunicipal;
            RazaoSocial         = razaoSocial;
        }

        public string CNPJ { get; set; }

        public string InscricaoEstadual { get; set; }

        public string InscricaoMunicipal { get; set; }

        public string RazaoSocial { get; set; }

        public override string Layout()
        {
            // The name field is the only one passed through Formatos.Evidenciar together with
            // ChaveValida; the other fields go out as formatted.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2)
                                    + Formatos.FormatarNumericoPafEcf(CNPJ, 14)
                                    + Formatos.FormatarAlfanumericoPafEcf(InscricaoEstadual, 14)
                                    + Formatos.FormatarAlfanumericoPafEcf(InscricaoMunicipal, 14)
                                    + Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(RazaoSocial, 50), ChaveValida);
        }
    }
}
