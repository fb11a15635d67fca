/*
 * Carries one quick-menu item in the form sent to a site: internal code, description,
 * characteristic, price, image, position and its add-ons. It is built only through its
 * constructor, which rejects null references before assigning anything, so the fields are filled
 * before any getter can run. The add-ons are stored as the List returned by
 * HelperIEnumerable.ToListEmptyWhenNull.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class ItemMenuRapidoSiteDto
    {
        /// <summary>
        /// This is the only constructor, so the class offers no parameterless creation. The preco
        /// and ordem arguments are value types and are taken without range checks.
        /// </summary>
        public ItemMenuRapidoSiteDto(string codigoInterno, string descricao, string caracteristica, decimal preco,
            string imagem, int ordem, IEnumerable<AdicionalSiteMenuRapidoDto> adicionais)
        {
            // All five null checks run before the first assignment. A null argument therefore
            // throws ArgumentNullException naming that parameter, and no partly filled object is
            // returned.
            if (codigoInterno == null) throw new ArgumentNullException(nameof(codigoInterno));
            if (descricao == null) throw new ArgumentNullException(nameof(descricao));
            if (caracteristica == null) throw new ArgumentNullException(nameof(caracteristica));
            if (imagem == null) throw new ArgumentNullException(nameof(imagem));
            if (adicionais == null) throw new ArgumentNullException(nameof(adicionais));

            // Each assignment goes through a guarded setter, which would throw on null. After the
            // checks above, only the helper result below can still reach a setter as null.
            CodigoInterno = codigoInterno;
            Descricao = descricao;
            Caracteristica = caracteristica;
            Preco = preco;
            Imagem = imagem;
            Ordem = ordem;
            // adicionais has already been checked for null above. The helper's result is assigned
            // through the Adicionais setter, which throws if that result is null.
            Adicionais = HelperIEnumerable.ToListEmptyWhenNull(adicionais);
        }

        public string CodigoInterno { get { return _codigoInterno ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::CodigoInterno()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::CodigoInterno()' to null."); _codigoInterno = value; } }
        public string Descricao { get { return _descricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Descricao()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Descricao()' to null."); _descricao = value; } }
        public string Caracteristica { get { return _caracteristica ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Caracteristica()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Caracteristica()' to null."); _caracteristica = value; } }
        public decimal Preco { get; set; }
        public string Imagem { get { return _imagem ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Imagem()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Imagem()' to null."); _imagem = value; } }
        public int Ordem { get; set; }
        /// <summary>
        /// Adicionais is exposed as a mutable List, so callers can add or remove add-ons after
        /// construction.
        /// </summary>
        public List<AdicionalSiteMenuRapidoDto> Adicionais { get { return _adicionais ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.AdicionalSiteMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Adicionais()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.AdicionalSiteMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoSiteDto::Adicionais()' to null."); _adicionais = value; } }

        /// <summary>
        /// These fields have no initializers and hold null until the constructor sets them. The
        /// constructor is what keeps the getters from throwing InvalidOperationException.
        /// </summary>
        private string _codigoInterno;
        private string _descricao;
        private string _caracteristica;
        private string _imagem;
        private List<AdicionalSiteMenuRapidoDto> _adicionais;
    }
}
