/*
 * Holds one menu as a flat record: its own Id, an IdEmitente, a description, an image stored as a
 * string, an ordering number and a list of ItemMenuRapidoSiteDto entries. Unlike
 * GrupoMenuRapidoDto, it does not derive from EntityDto and holds no placeholder objects. Its
 * string properties start empty and reject null in the same guarded way.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class MenuRapidoSiteDto
    {
        /// <summary>
        /// Fills the list through the setter; the backing field has no initializer, so without this
        /// line the ItensMenuRapido getter would throw InvalidOperationException on a new instance.
        /// </summary>
        public MenuRapidoSiteDto()
        {
            ItensMenuRapido = new List<ItemMenuRapidoSiteDto>();
        }       
        /// <summary>
        /// IdEmitente and Id both start empty, and nothing in this class checks that either is
        /// filled or that they relate to each other.
        /// </summary>
        string idEmitente = string.Empty;
        public string IdEmitente
        {
            get => idEmitente ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::IdEmitente()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::IdEmitente()' to null.");
                idEmitente = value;
            }
        }
        string id = string.Empty;
        public string Id
        {
            get => id ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::Id()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::Id()' to null.");
                id = value;
            }
        }
        string descricao = string.Empty;
        public string Descricao
        {
            get => descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::Descricao()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::Descricao()' to null.");
                descricao = value;
            }
        }
        /// <summary>
        /// Held as a string, unlike the byte array on GrupoMenuRapidoDto; this class does no
        /// conversion between the two.
        /// </summary>
        string imagem = string.Empty;
        public string Imagem
        {
            get => imagem ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::Imagem()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::Imagem()' to null.");
                imagem = value;
            }
        }
        /// <summary>
        /// Plain int that defaults to 0, with no range or uniqueness check.
        /// </summary>
        public int Ordem { get; set; }
        /// <summary>
        /// The getter returns the stored list itself, so callers add or remove items in place. The
        /// setter rejects only null and accepts an empty list.
        /// </summary>
        List<ItemMenuRapidoSiteDto> itensMenuRapido;
        public List<ItemMenuRapidoSiteDto> ItensMenuRapido
        {
            get => itensMenuRapido ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::ItensMenuRapido()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.MenuRapidoSiteDto::ItensMenuRapido()' to null.");
                itensMenuRapido = value;
            }
        }
    }
}
