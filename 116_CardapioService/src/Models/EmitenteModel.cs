/*
 * Describes the business whose menu is shown: its name, trade name, and contact and social fields,
 * each wrapped in an Info kind so links can later be formatted. The parameterless constructor
 * fills in sample placeholder data and leaves Id null. The other constructor wraps each given
 * string as it is.
 */
using System;
using System.Dynamic;
using System.Web;

namespace CardapioService.Models
{
    public class EmitenteModel
    {
        /// <summary>
        /// Twitter and Logo are set to empty strings here, so their Valido is false and
        /// InfoTw.Formatado returns the empty value unchanged.
        /// </summary>
        public EmitenteModel()
        {
            Nome = "Empresa Exemplo Ltda";
            Fantasia = "Empresa Exemplo";
            Endereco = new Info("Rua Exemplo, 100 - Cidade Exemplo - UF");
            Telefone = new Info("(00) 0000-0000");
            Email = new Info("contato@empresa.example");
            Cnpj = new Info("00.000.000/0001-00");
            Twitter = new InfoTw("");
            Facebook = new InfoFb("empresaexemplo");
            Site = new InfoWeb("www.empresa.example");
            Logo = new Info("");
            Sobre = new Info("A Empresa Exemplo é uma empresa nacional voltada ao desenvolvimento de softwares para micro e pequenas empresas. Somos especialistas no desenvolvimento de softwares inovadores para atender as mais variadas necessidades de negócio.");
        }

        /// <summary>
        /// Facebook is wrapped in InfoFb, site in InfoWeb and twitter in InfoTw; every other string
        /// goes into a plain Info, and null arguments are stored inside their wrappers unchanged.
        /// </summary>
        public EmitenteModel(string id, string nome, string fantasia, string logo, string endereco, string telefone, string cnpj, string email, string sobre, string facebook, string site, string twitter)
        {
            Id = id;
            Nome = nome;
            Fantasia = fantasia;
            Logo = new Info(logo);
            Endereco = new Info(endereco);
            Telefone = new Info(telefone);
            Cnpj = new Info(cnpj);
            Email = new Info(email);
            Sobre = new Info(sobre);
            Facebook = new InfoFb(facebook);
            Site = new InfoWeb(site);
            Twitter = new InfoTw(twitter);
        }

        public String Id { get; }
        public String Nome { get; }
        public String Fantasia { get; }
        public Info Logo { get; }
        public Info Endereco { get; }
        public Info Telefone { get; }
        public Info Cnpj { get; }
        public Info Email { get; }
        public Info Sobre { get; }
        public Info Facebook { get; }
        public Info Site { get; }
        public Info Twitter { get; }

        /// <summary>
        /// Returns an ExpandoObject with one lowercase key per property, for output as JSON. Each
        /// Info contributes its raw Valor, not Formatado, so links appear exactly as stored.
        /// </summary>
        public Object AsJson()
        {
            dynamic model = new ExpandoObject();

            model.id = Id;
            model.nome = Nome;
            model.fantasia = Fantasia;
            model.logo = Logo.Valor;
            model.endereco = Endereco.Valor;
            model.telefone = Telefone.Valor;
            model.cnpj = Cnpj.Valor;
            model.email = Email.Valor;
            model.sobre = Sobre.Valor;
            model.facebook = Facebook.Valor;
            model.site = Site.Valor;
            model.twitter = Twitter.Valor;

            return model;
        }
    }
}
