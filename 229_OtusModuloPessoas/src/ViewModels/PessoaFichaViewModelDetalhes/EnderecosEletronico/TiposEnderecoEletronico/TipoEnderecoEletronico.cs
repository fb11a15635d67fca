/*
 * Models the kinds of electronic address a person can have as a class hierarchy. Each concrete
 * kind supplies a description, a classification label and a numeric code, and may supply an input
 * mask. Email kinds share the "Email" classification and a regex mask, and append a suffix to the
 * base description. Social media kinds and Site use their own description as their classification.
 * The combo box view model fills its list with the given kinds plus a fixed set of email kinds,
 * then positions on the first item or adds the DTO's current kind.
 */
using DevExpress.Xpf.Editors;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico.TiposEnderecoEletronico
{
    /// <summary>
    /// Kinds with no mask keep MaskType.None and an empty mask string unless a subclass overrides
    /// both.
    /// </summary>
    public abstract class TipoEnderecoEletronico
    {
        public abstract string Descricao { get; }

        public abstract string DescricaoClassificacao { get; }

        public abstract int Codigo { get; }

        public virtual MaskType TipoMascara { get { return MaskType.None; } }

        public virtual string Mascara { get { return string.Empty; } }
    }

    public class TipoEnderecoEletronicoComboBoxViewModel : Lista<TipoEnderecoEletronico>
    {
        #region Construtor

        /// <summary>
        /// The given kinds come first, then the email kinds Nfe, Orcamento, Dav, DavOs and
        /// PedidoCompra, then Cotacao when permitirTipoCotacao is true.
        /// </summary>
        public TipoEnderecoEletronicoComboBoxViewModel(EnderecoEletronico dto, System.Collections.Generic.IEnumerable<TipoEnderecoEletronico> tiposTelefoneDisponiveis, bool permitirTipoCotacao)
        {
            Adicionar(tiposTelefoneDisponiveis);
            Adicionar(new Nfe());
            Adicionar(new Orcamento());
            Adicionar(new Dav());
            Adicionar(new DavOs());
            Adicionar(new PedidoCompra());
            if (permitirTipoCotacao)
                Adicionar(new Cotacao());
            // With no current type on the DTO, the list is positioned on its first item; otherwise
            // the DTO's type is passed to Adicionar after all the others.
            if (HelperObject.IsNull(dto.Tipo))
                PosicionarNoPrimeiro();
            else
                Adicionar(dto.Tipo);
        }

        #endregion
    }

    #region Email

    /// <summary>
    /// Descricao builds on the Email base, so this kind reads "Email Pedido de venda"; the other
    /// email kinds follow the same pattern with their own suffix.
    /// </summary>
    public class Dav : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Pedido de venda", base.Descricao); }
        }

        public override int Codigo { get { return 11; } }
    }

    public class DavOs : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Ordem de serviço", base.Descricao); }
        }

        public override int Codigo { get { return 12; } }
    }

    public class Cotacao : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Cotação de compra", base.Descricao); }
        }

        public override int Codigo { get { return 14; } }
    }

    public class PedidoCompra : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Pedido de compra", base.Descricao); }
        }

        public override int Codigo { get { return 13; } }
    }

    public class Cobranca : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Cobrança", base.Descricao); }
        }

        public override int Codigo { get { return 2; } }
    }

    public class Comercial : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Comercial", base.Descricao); }
        }

        public override int Codigo { get { return 3; } }
    }

    public class Nfe : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} NFe", base.Descricao); }
        }

        public override int Codigo { get { return 5; } }
    }

    public class Orcamento : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Orçamento", base.Descricao); }
        }

        public override int Codigo { get { return 4; } }
    }

    public class Principal : Email
    {
        public override string Descricao
        {
            get { return string.Format("{0} Principal", base.Descricao); }
        }

        public override int Codigo { get { return 1; } }
    }

    /// <summary>
    /// Concrete email kinds use codes 1 to 5 and 11 to 14; with social media (6 to 9) and Site
    /// (10), each code from 1 to 14 is used by exactly one class.
    /// </summary>
    public abstract class Email : TipoEnderecoEletronico
    {
        public override string Descricao { get { return "Email"; } }

        public override string DescricaoClassificacao { get { return "Email"; } }

        public override MaskType TipoMascara { get { return MaskType.RegEx; } }

        /// <summary>
        /// Accepts letters, digits and . _ % + - before the @, then a domain of letters, digits,
        /// dots or hyphens, a dot, and a letter-only suffix of at least two characters.
        /// </summary>
        public override string Mascara { get { return @"[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}"; } }
    }

    #endregion

    #region Midia Social

    public class Facebook : MidiaSocial
    {
        public override string Descricao
        {
            get { return "Facebook"; }
        }
        public override int Codigo { get { return 6; } }
    }

    public class GooglePlus : MidiaSocial
    {
        public override string Descricao
        {
            get { return "Google Plus"; }
        }
        public override int Codigo { get { return 7; } }
    }

    public class LinkedIn : MidiaSocial
    {
        public override string Descricao
        {
            get { return "LinkedIn"; }
        }
        public override int Codigo { get { return 9; } }
    }

    public class Twitter : MidiaSocial
    {
        public override string Descricao
        {
            get { return "Twitter"; }
        }
        public override int Codigo { get { return 8; } }
    }

    /// <summary>
    /// Site derives directly from TipoEnderecoEletronico, so it has no mask and its classification
    /// is its own description, "Site".
    /// </summary>
    public class Site : TipoEnderecoEletronico
    {
        public override string Descricao { get { return "Site"; } }

        public override string DescricaoClassificacao { get { return Descricao; } }

        public override int Codigo { get { return 10; } }
    }

    /// <summary>
    /// Classification equals the subclass's Descricao, so each social network is classified under
    /// its own name, such as "Facebook".
    /// </summary>
    public abstract class MidiaSocial : TipoEnderecoEletronico
    {
        public override string DescricaoClassificacao { get { return Descricao; } }
    }

    #endregion
}
