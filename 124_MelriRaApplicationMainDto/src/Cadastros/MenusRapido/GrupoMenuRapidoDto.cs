/*
 * Holds a group record that derives from EntityDto, from which Duplicar's Id comes. The record
 * carries text, quantity limits, a per-item bonus value, image bytes, a TipoGrupo value, a price
 * table and its reference, two item lists, preset name lists and a list of display strings.
 * Guarded properties reject null on set and throw on a null read, and each backing field starts at
 * a non-null empty value. GrupoMenuRapidoDtoNull derives from it and is registered as a known type
 * for serialization. TipoGrupoToText derives a label from TipoGrupo on each read, and Duplicar
 * resets only the identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept a GrupoMenuRapidoDtoNull wherever
    /// GrupoMenuRapidoDto is the declared type. GrupoComplementoMenuRapidoDto.Grupo starts out
    /// holding exactly that subclass.
    /// </summary>
    [KnownType(typeof(GrupoMenuRapidoDtoNull))]
    public class GrupoMenuRapidoDto : EntityDto
    {
        /// <summary>
        /// Starts empty so the getter guard passes on a new instance; empty text is allowed, and
        /// only null is refused.
        /// </summary>
        string descricao = string.Empty;
        public virtual string Descricao
        {
            get => descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Descricao()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Descricao()' to null.");
                descricao = value;
            }
        }
        /// <summary>
        /// Both limits default to 0, and nothing here checks their order or sign.
        /// </summary>
        public virtual int QuantidadeMinima { get; set; }
        public virtual int QuantidadeMaxima { get; set; }
        /// <summary>
        /// Defaults to false, unlike GrupoComplementoMenuRapidoDto, where the same flag starts as
        /// true.
        /// </summary>
        public virtual bool UtilizarItemMaiorValor { get; set; }
        public virtual decimal ValorBonificacaoPorItem { get; set; }
        string observacao = string.Empty;
        public virtual string Observacao
        {
            get => observacao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Observacao()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Observacao()' to null.");
                observacao = value;
            }
        }
        /// <summary>
        /// Starts as a zero-length array, so a group with no image reports Length 0 instead of
        /// null. The setter keeps the caller's array reference, so later writes into that array
        /// show through Imagem.
        /// </summary>
        byte[] imagem = new byte[0];
        public virtual byte[] Imagem
        {
            get => imagem ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Byte[] MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Imagem()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Byte[] MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Imagem()' to null.");
                imagem = value;
            }
        }
        /// <summary>
        /// No initializer, so it starts at the enum's zero value; TipoGrupoToText reads it through
        /// the virtual getter.
        /// </summary>
        public virtual TipoGrupoMenu TipoGrupo { get; set; }
        /// <summary>
        /// Starts as a TabelaPrecoDtoNull placeholder; assigning it does not update
        /// TabelaPrecoReferencia, and assigning the reference does not update it.
        /// </summary>
        TabelaPrecoDto tabelaPreco = new TabelaPrecoDtoNull();
        public virtual TabelaPrecoDto TabelaPreco
        {
            get => tabelaPreco ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::TabelaPreco()' is null.");
            set
            {
                if (value is null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::TabelaPreco()' to null.");
                tabelaPreco = value;
            }
        }
        string tabelaPrecoReferencia = string.Empty;
        public virtual string TabelaPrecoReferencia
        {
            get => tabelaPrecoReferencia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::TabelaPrecoReferencia()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::TabelaPrecoReferencia()' to null.");
                tabelaPrecoReferencia = value;
            }
        }
        /// <summary>
        /// Both item sequences start empty, and each setter stores the given reference, so a later
        /// change to an underlying collection is visible through these properties.
        /// </summary>
        IEnumerable<ItemAdicionalMenuRapidoDto> bonificacoes = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();
        public virtual IEnumerable<ItemAdicionalMenuRapidoDto> Bonificacoes
        {
            get => bonificacoes ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Bonificacoes()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Bonificacoes()' to null.");
                bonificacoes = value;
            }
        }
        IEnumerable<ItemAdicionalMenuRapidoDto> adicionais = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();
        public virtual IEnumerable<ItemAdicionalMenuRapidoDto> Adicionais
        {
            get => adicionais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Adicionais()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::Adicionais()' to null.");
                adicionais = value;
            }
        }
        IEnumerable<string> predefinicoesCadastradas = Enumerable.Empty<string>();
        public virtual IEnumerable<string> PredefinicoesCadastradas
        {
            get => predefinicoesCadastradas ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::PredefinicoesCadastradas()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::PredefinicoesCadastradas()' to null.");
                predefinicoesCadastradas = value;
            }
        }
        IEnumerable<string> predefinicoesSelecionadas = Enumerable.Empty<string>();
        public virtual IEnumerable<string> PredefinicoesSelecionadas
        {
            get => predefinicoesSelecionadas ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::PredefinicoesSelecionadas()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::PredefinicoesSelecionadas()' to null.");
                predefinicoesSelecionadas = value;
            }
        }
        /// <summary>
        /// A stored list, not derived from Adicionais or Bonificacoes, so it does not change when
        /// those are reassigned.
        /// </summary>
        IEnumerable<string> itensToText = Enumerable.Empty<string>();
        public virtual IEnumerable<string> ItensToText
        {
            get => itensToText ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::ItensToText()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::ItensToText()' to null.");
                itensToText = value;
            }
        }
        /// <summary>
        /// Has no setter and is not virtual, so GrupoMenuRapidoDtoNull does not override it. On
        /// that placeholder it still returns a label, built from the overridden TipoGrupo, which
        /// yields TipoGrupoMenu.PrePreenchido.
        /// </summary>
        public string TipoGrupoToText
        {
            get
            {
                // HelperEnum.RetornarDescricao maps the enum value to text; a null result becomes
                // an InvalidOperationException, so the property never returns null.
                string descricaoTipoGrupo = HelperEnum.RetornarDescricao(TipoGrupo);
                if (descricaoTipoGrupo == null)
                    throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto::TipoGrupoToText()' is null.");
                return descricaoTipoGrupo;
            }
        }
        /// <summary>
        /// Changes this instance in place rather than building a new one. Only the inherited Id
        /// becomes an empty string, and every other property, including list and array references,
        /// stays as it is.
        /// </summary>
        public void Duplicar()
        {
            Id = string.Empty;
        }
    }
}
