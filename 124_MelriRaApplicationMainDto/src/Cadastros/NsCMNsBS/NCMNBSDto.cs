/*
 * Data-transfer object for a combined NCM/NBS tax classification entry, holding a code, a
 * description, a source, a key, national and import rates, an editable flag and nested NCM and NBS
 * objects. It is displayed as code and description. A null subclass returns zero or empty values
 * and fresh null nested objects.
 */
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS
{
    [NullGuard(ValidationFlags.All)]
    [KnownType(typeof(NCMNBSDtoNull))]
    public class NCMNBSDto : BaseDto, IHybridObject
    {
        private string _codigo = string.Empty;
        public virtual string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        private string _descricao = string.Empty;
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        private string _fonte = string.Empty;
        public virtual string Fonte
        {
            get { return _fonte; }
            set { _fonte = value; }
        }

        private string _chave = string.Empty;
        public virtual string Chave
        {
            get { return _chave; }
            set { _chave = value; }
        }

        /// <summary>
        /// AliquotaNacional and AliquotaImportacao default to zero when left unset.
        /// </summary>
        public virtual decimal AliquotaNacional { get; set; }

        public virtual decimal AliquotaImportacao { get; set; }

        public virtual bool Editavel { get; set; }

        /// <summary>
        /// The nested classifications start as null objects, so Ncm and Nbs can be read without
        /// null checks.
        /// </summary>
        private NCMDto _ncm = new NCMDtoNull();
        public virtual NCMDto Ncm
        {
            get { return _ncm; }
            set { _ncm = value; }
        }

        private NBSDto _nbs = new NBSDtoNull();
        public virtual NBSDto Nbs
        {
            get { return _nbs; }
            set { _nbs = value; }
        }

        public override string ToText
        {
            // For example, Codigo "A" and Descricao "B" give "A - B". Empty fields would still
            // give " - ", which is why the null subclass overrides this.
            get { return string.Format("{0} - {1}", Codigo, Descricao); }
        }
    }

    /// <summary>
    /// Every getter is overridden with a fixed value, so values assigned to a null instance are
    /// stored but never returned.
    /// </summary>
    [NullGuard(ValidationFlags.All)]
    public class NCMNBSDtoNull : NCMNBSDto
    {
        public override decimal AliquotaImportacao
        {
            get { return decimal.Zero; }
        }

        public override decimal AliquotaNacional
        {
            get { return decimal.Zero; }
        }

        public override string Chave
        {
            get { return string.Empty; }
        }

        public override string Codigo
        {
            get { return string.Empty; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string Fonte
        {
            get { return string.Empty; }
        }

        public override bool Editavel
        {
            get { return false; }
        }

        /// <summary>
        /// Both nested getters build a new null object on each read.
        /// </summary>
        public override NBSDto Nbs
        {
            get { return new NBSDtoNull(); }
        }

        public override NCMDto Ncm
        {
            get { return new NCMDtoNull(); }
        }

        /// <summary>
        /// Returns an empty string instead of the " - " that the base format would produce from
        /// empty fields.
        /// </summary>
        public override string ToText
        {
            get { return string.Empty; }
        }
    }
}
