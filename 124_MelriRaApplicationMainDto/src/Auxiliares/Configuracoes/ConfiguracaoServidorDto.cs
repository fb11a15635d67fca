/*
 * Bundles the server configuration sections (general, reseller, automated routine, NFe, backup,
 * turnstile, enablement) into one EntityDto. Every section field starts with an instance, so a
 * freshly built object never returns null unless a caller assigns null through a setter.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class ConfiguracaoServidorDto : EntityDto
    {
        private GeralServidorDto _geral = new GeralServidorDto();
        public GeralServidorDto Geral
        {
            get { return _geral; }
            set { _geral = value; }
        }

        /// <summary>
        /// Starts as RevendaServidorDtoNull, a subtype of RevendaServidorDto, rather than a plain
        /// instance, so an unset reseller section can be told apart from one that was filled in.
        /// </summary>
        private RevendaServidorDto _revenda = new RevendaServidorDtoNull();
        public RevendaServidorDto Revenda
        {
            get { return _revenda; }
            set { _revenda = value; }
        }

        /// <summary>
        /// Follows the same null-object default as Revenda, unlike the other sections, which start
        /// as ordinary instances.
        /// </summary>
        private RotinaAutomatizadaDto _rotinaAutomatizada = new RotinaAutomatizadaDtoNull();
        public RotinaAutomatizadaDto RotinaAutomatizada
        {
            get { return _rotinaAutomatizada; }
            set { _rotinaAutomatizada = value; }
        }

        private NFeServidorDto _nFe = new NFeServidorDto();
        public NFeServidorDto NFe
        {
            get { return _nFe; }
            set { _nFe = value; }
        }

        private BackupServidorDto _backup = new BackupServidorDto();
        public BackupServidorDto Backup
        {
            get { return _backup; }
            set { _backup = value; }
        }

        private CatracaDto _catraca = new CatracaDto();
        public CatracaDto Catraca
        {
            get { return _catraca; }
            set { _catraca = value; }
        }

        private HabilitacaoDto _habilitacao = new HabilitacaoDto();
        public HabilitacaoDto Habilitacao
        {
            get { return _habilitacao; }
            set { _habilitacao = value; }
        }
    }
}
