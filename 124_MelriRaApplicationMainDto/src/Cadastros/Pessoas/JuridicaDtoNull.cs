/*
 * Read-only empty form of JuridicaDto: each overridden getter returns string.Empty or a newly
 * built null object for the nested record, ignoring the base fields.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class JuridicaDtoNull : JuridicaDto
    {
        public override string NomeFantasia
        {
            get { return string.Empty; }
        }

        public override string NomeDoResponsavel
        {
            get { return string.Empty; }
        }

        public override string Cnpj
        {
            get { return string.Empty; }
        }

        public override string Suframa
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// A fresh instance is built on each read, so two reads are never reference-equal.
        /// Assignments go to the inherited base setter, which still rejects null, but these getters
        /// never see the stored value.
        /// </summary>
        public override ConvenioDto Convenio
        {
            get { return new ConvenioDtoNull(); }
        }

        public override SeguradoraDto Seguradora
        {
            get { return new SeguradoraDtoNull(); }
        }

        public override EmitenteDto Emitente
        {
            get { return new EmitenteDtoNull(); }
        }

        public override AdministradoraCartaoDto AdministradoraCartao
        {
            get { return new AdministradoraCartaoDtoNull(); }
        }

        public override string RegistroMunicipal
        {
            get { return string.Empty; }
        }
    }
}
