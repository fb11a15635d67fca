/*
 * Shapes a menu for the site: issuer and menu ids, description, image as a string, display order
 * and a mutable list of site items. The strings default to empty and the constructor creates an
 * empty Itens list, so no property is null until a caller assigns null.
 */
using System.Collections.Generic;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class CardapioSiteDto
    {
        [AllowNull]
        private string idEmitente = string.Empty;
        [AllowNull]
        private string id = string.Empty;
        [AllowNull]
        private string descricao = string.Empty;
        [AllowNull]
        private string imagem = string.Empty;
        /// <summary>
        /// This field has no initializer; the parameterless constructor is what makes Itens a
        /// non-null empty list.
        /// </summary>
        [AllowNull]
        private List<ItemCardapioSiteDto> itens;

        public CardapioSiteDto()
        {
            Itens = new List<ItemCardapioSiteDto>();
        }

        public string IdEmitente
        {
            get { return idEmitente; }
            set { idEmitente = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public string Imagem
        {
            get { return imagem; }
            set { imagem = value; }
        }

        public int Ordem { get; set; }

        public List<ItemCardapioSiteDto> Itens
        {
            get { return itens; }
            set { itens = value; }
        }
    }
}
