/*
 * Carries observation text and two audience flags; KnownType lets data-contract serialization
 * accept the null subclass.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Observacoes
{
    [KnownType(typeof(ObservacaoDtoNull))]
    public class ObservacaoDto : EntityDto
    {
        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        public virtual bool ObservacaoInteresseFisco { get; set; }
        public virtual bool ObservacaoInteresseContribuinte { get; set; }

        /// <summary>
        /// Empty by default, so Descricao reads non-null until null is assigned.
        /// </summary>
        private string descricao = string.Empty;
    }
}
