/*
 * Holds a person's e-mail addresses, social-media profiles and site as EnderecoEletronico objects.
 * Each starts as an EnderecoEletronicoNull placeholder and is replaced by its Setar method, and
 * unlike the document and address holders, this class does no validation of its own.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class EnderecoEletronicoConversao
    {
        public EnderecoEletronico EmailPrincipal { get; private set; } = new EnderecoEletronicoNull();
        public EnderecoEletronico EmailCobranca { get; private set; } = new EnderecoEletronicoNull();
        public EnderecoEletronico EmailComercial { get; private set; } = new EnderecoEletronicoNull();
        public EnderecoEletronico EmailOrcamento { get; private set; } = new EnderecoEletronicoNull();
        /// <summary>
        /// An empty sequence of EnderecoEletronicoNull can be assigned here because
        /// IEnumerable&lt;T&gt; is covariant, so EmailsNfe starts empty rather than null.
        /// </summary>
        public IEnumerable<EnderecoEletronico> EmailsNfe { get; private set; } = Enumerable.Empty<EnderecoEletronicoNull>();
        public EnderecoEletronico MidiaSocialFacebook { get; private set; } = new EnderecoEletronicoNull();
        public EnderecoEletronico MidiaSocialTwitter { get; private set; } = new EnderecoEletronicoNull();
        public EnderecoEletronico MidiaSocialLinkedIn { get; private set; } = new EnderecoEletronicoNull();
        public EnderecoEletronico MidiaSocialGooglePlus { get; private set; } = new EnderecoEletronicoNull();
        public EnderecoEletronico Site { get; private set; } = new EnderecoEletronicoNull();

        public void SetarEmailPrincipal(string emailPrincipal)
        {
            EmailPrincipal = new EnderecoEletronico(emailPrincipal);
        }

        public void SetarEmailCobranca(string emailCobranca)
        {
            EmailCobranca = new EnderecoEletronico(emailCobranca);
        }

        public void SetarEmailComercial(string emailComercial)
        {
            EmailComercial = new EnderecoEletronico(emailComercial);
        }

        public void SetarEmailOrcamento(string emailOrcamento)
        {
            EmailOrcamento = new EnderecoEletronico(emailOrcamento);
        }

        /// <summary>
        /// Select is deferred. The source sequence is kept, and new EnderecoEletronico objects are
        /// created each time EmailsNfe is enumerated, so later changes to the source show through.
        /// A null argument makes Select throw ArgumentNullException.
        /// </summary>
        public void SetarEmailsNfe(IEnumerable<string> emailsNfe)
        {
            EmailsNfe = emailsNfe.Select(e => new EnderecoEletronico(e));
        }

        public void SetarFacebook(string facebook)
        {
            MidiaSocialFacebook = new EnderecoEletronico(facebook);
        }

        public void SetarTwitter(string twitter)
        {
            MidiaSocialTwitter = new EnderecoEletronico(twitter);
        }

        public void SetarLinkedIn(string linkedIn)
        {
            MidiaSocialLinkedIn = new EnderecoEletronico(linkedIn);
        }

        public void SetarGooglePlus(string googlePlus)
        {
            MidiaSocialGooglePlus = new EnderecoEletronico(googlePlus);
        }

        public void SetarSite(string site)
        {
            // Like every setter here, this wraps the raw string without checking it, and a
            // repeated call replaces the earlier value.
            Site = new EnderecoEletronico(site);
        }
    }
}
