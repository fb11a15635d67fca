/*
 * Holds one group entry with its own copy of the settings found on GrupoMenuRapidoDto, plus a link
 * to the group held twice: as a GrupoMenuRapidoDto object and as a reference string. Every
 * reference-typed property uses the same guard. Each backing field starts non-null, the setter
 * throws ArgumentNullException on null, and the getter throws InvalidOperationException if the
 * field is null, so readers need no null checks. PossuiAdicionais is the only computed member, and
 * it reflects whatever sequence was last assigned to Adicionais.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class GrupoComplementoMenuRapidoDto
    {
        /// <summary>
        /// Starts empty rather than null, so a freshly built instance passes the getter guard; an
        /// empty string is accepted, and only null is rejected.
        /// </summary>
        string referencia = string.Empty;
        public virtual string Referencia
        {
            get => referencia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Referencia()' is null.");
            set
            {
                // The setter rejects null before assigning, which keeps the field non-null for the
                // object's whole life; every guarded setter below repeats this check-then-assign
                // shape.
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Referencia()' to null.");
                referencia = value;
            }
        }
        public virtual int Ordem { get; set; }
        /// <summary>
        /// Defaults to true, so a new entry reads as visible unless a caller sets it to false.
        /// </summary>
        public virtual bool Visivel { get; set; } = true;
        /// <summary>
        /// Defaults to a new GrupoMenuRapidoDtoNull per instance, so reading Grupo.Descricao or
        /// Grupo.Adicionais on a fresh object yields empty values instead of throwing.
        /// </summary>
        GrupoMenuRapidoDto grupo = new GrupoMenuRapidoDtoNull();
        public virtual GrupoMenuRapidoDto Grupo
        {
            get => grupo ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Grupo()' is null.");
            set
            {
                if (value is null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Grupo()' to null.");
                grupo = value;
            }
        }
        /// <summary>
        /// Stored separately from Grupo: assigning Grupo leaves this string unchanged, and
        /// assigning this string does not replace Grupo, so callers keep the two consistent
        /// themselves.
        /// </summary>
        string grupoReferencia = string.Empty;
        public virtual string GrupoReferencia
        {
            get => grupoReferencia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::GrupoReferencia()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::GrupoReferencia()' to null.");
                grupoReferencia = value;
            }
        }
        /// <summary>
        /// Starts as an empty sequence; the setter stores the caller's sequence reference as given,
        /// so a lazily evaluated query assigned here is re-run on every enumeration.
        /// </summary>
        IEnumerable<ItemAdicionalMenuRapidoDto> bonificacoes = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();
        public virtual IEnumerable<ItemAdicionalMenuRapidoDto> Bonificacoes
        {
            get => bonificacoes ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Bonificacoes()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Bonificacoes()' to null.");
                bonificacoes = value;
            }
        }
        IEnumerable<ItemAdicionalMenuRapidoDto> adicionais = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();
        public virtual IEnumerable<ItemAdicionalMenuRapidoDto> Adicionais
        {
            get => adicionais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Adicionais()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::Adicionais()' to null.");
                adicionais = value;
            }
        }
        IEnumerable<string> predefinicoesCadastradas = Enumerable.Empty<string>();
        public virtual IEnumerable<string> PredefinicoesCadastradas
        {
            get => predefinicoesCadastradas ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::PredefinicoesCadastradas()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::PredefinicoesCadastradas()' to null.");
                predefinicoesCadastradas = value;
            }
        }
        /// <summary>
        /// Nothing in this class checks that the selected names appear in PredefinicoesCadastradas;
        /// both sequences start empty and are set independently.
        /// </summary>
        IEnumerable<string> predefinicoesSelecionadas = Enumerable.Empty<string>();
        public virtual IEnumerable<string> PredefinicoesSelecionadas
        {
            get => predefinicoesSelecionadas ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::PredefinicoesSelecionadas()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::PredefinicoesSelecionadas()' to null.");
                predefinicoesSelecionadas = value;
            }
        }
        /// <summary>
        /// No range check here; QuantidadeMinima and QuantidadeMaxima both default to 0, and
        /// nothing here keeps the minimum at or below the maximum.
        /// </summary>
        public virtual int QuantidadeMaxima { get; set; }
        /// <summary>
        /// Defaults to a TabelaPrecoDtoNull placeholder, like Grupo, and it is likewise not kept in
        /// step with TabelaPrecoReferencia.
        /// </summary>
        TabelaPrecoDto tabelaPreco = new TabelaPrecoDtoNull();
        public virtual TabelaPrecoDto TabelaPreco
        {
            get => tabelaPreco ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::TabelaPreco()' is null.");
            set
            {
                if (value is null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::TabelaPreco()' to null.");
                tabelaPreco = value;
            }
        }
        string tabelaPrecoReferencia = string.Empty;
        public virtual string TabelaPrecoReferencia
        {
            get => tabelaPrecoReferencia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::TabelaPrecoReferencia()' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto::TabelaPrecoReferencia()' to null.");
                tabelaPrecoReferencia = value;
            }
        }
        /// <summary>
        /// Defaults to true, while the same-named flag on GrupoMenuRapidoDto defaults to false, so
        /// an entry filled without copying this flag from its group reads true.
        /// </summary>
        public virtual bool UtilizarItemMaiorValor { get; set; } = true;
        public virtual int QuantidadeMinima { get; set; }
        public virtual decimal ValorBeneficio { get; set; }
        /// <summary>
        /// Recomputed on each read; Any() stops at the first element, so with the default empty
        /// sequence the result is false. Because it reads the virtual Adicionais getter, a subclass
        /// override of Adicionais changes the result.
        /// </summary>
        public bool PossuiAdicionais => Adicionais.Any();
    }
}
