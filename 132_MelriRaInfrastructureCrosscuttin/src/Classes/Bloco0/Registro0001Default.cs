/*
 * Holds the child records of a block-opening record and writes that record's own line. Factory
 * methods create default child instances, Adicionar/Remover methods maintain the lists, and
 * Obter/Contem methods answer lookups through indexes that are built lazily from the current list
 * on first use. Assigning a list through its setter discards its index, so the next call rebuilds
 * it. Items added straight into a list returned by a getter are not indexed, so changes should go
 * through the Adicionar/Remover methods or through a whole new list. The 0200 list is kept sorted
 * by the numeric value of COD_ITEM, with a parallel list of those values for binary search.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0001Default : Registro, IRegistro0001
	{
		#region [Variáveis Locais]

		/// <summary>
		/// Backing fields for the lists whose setters also reset the matching index; the other
		/// lists are plain auto-properties.
		/// </summary>
		private List<IRegistro0150> _registro0150;
		private List<IRegistro0200> _registro0200;
		private List<IRegistro0400> _registro0400;
		private List<IRegistro0450> _registro0450;
		private List<IRegistro0460> _registro0460;

		/// <summary>
		/// Maps COD_PART to the first record added with that code; null means the index has not
		/// been built yet.
		/// </summary>
		private Dictionary<string, IRegistro0150> _indice0150;
		private Dictionary<string, IRegistro0200> _indice0200;
		/// <summary>
		/// Parallel to Registro0200: position i holds HelperString.ToLong of
		/// Registro0200[i].COD_ITEM, in ascending order, so both lists must always have the same
		/// length and be changed together.
		/// </summary>
		private List<long> _ordens0200;
		/// <summary>
		/// Set of COD_NAT values; only membership is needed, so no record is stored.
		/// </summary>
		private HashSet<string> _indice0400;
		/// <summary>
		/// Keyed by ChaveTexto(TXT), so lookups ignore case and surrounding whitespace; the first
		/// record wins on a clash.
		/// </summary>
		private Dictionary<string, IRegistro0450> _indice0450;
		private Dictionary<string, IRegistro0460> _indice0460;

		#endregion

		#region [Construtores]

		public Registro0001Default()
		{
			IniciarPropriedades();
		}

		/// <summary>
		/// Lists are assigned through the setters, so every index starts null. Registro0002,
		/// Registro0005 and Registro0100 stay null until set or created.
		/// </summary>
		private void IniciarPropriedades()
		{
			Registro0015 = new List<IRegistro0015>();
			Registro0150 = new List<IRegistro0150>();
			Registro0190 = new List<IRegistro0190>();
			Registro0200 = new List<IRegistro0200>();
			Registro0300 = new List<IRegistro0300>();
			Registro0305 = new List<IRegistro0305>();
			Registro0400 = new List<IRegistro0400>();
			Registro0450 = new List<IRegistro0450>();
			Registro0460 = new List<IRegistro0460>();
			Registro0500 = new List<IRegistro0500>();
			Registro0600 = new List<IRegistro0600>();
		}

		#endregion

		public override TipoDeOcorrencia Ocorrencia
		{
			get { return TipoDeOcorrencia.Obrigatorio; }
		}

		public override string REG
		{
			get { return "0001"; }
		}

		/// <summary>
		/// Layout writes the integer value of this indicator as a single character.
		/// </summary>
		public virtual IndicadorDeMovimento IND_MOV
		{
			get { return IndicadorDeMovimento.BlocoComDadosInformados; }
		}

		public virtual IRegistro0002 Registro0002 { get; set; }

	    public virtual IRegistro0002 CriarRegistro0002()
	    {
	        return null;
	    }

		public virtual IRegistro0005 Registro0005 { get; set; }

		/// <summary>
		/// Stores the new instance in Registro0005 and returns it, replacing any earlier one; the
		/// list-type creators below only return a new instance.
		/// </summary>
		public virtual IRegistro0005 CriarRegistro0005()
		{
			Registro0005 = new Registro0005Default();
			return Registro0005;
		}

		public virtual List<IRegistro0015> Registro0015 { get; set; }

	    /// <summary>
	    /// The returned record is not added anywhere; pass it to AdicionarRegistro0015 so it
	    /// appears in the list and in Contador.
	    /// </summary>
	    public virtual IRegistro0015 CriarRegistro0015()
	    {
	        return new Registro0015Default();
	    }

	    public virtual void AdicionarRegistro0015(IRegistro0015 registro0015)
	    {
	        Registro0015.Add(registro0015);
	    }

		public virtual IRegistro0100 Registro0100 { get; set; }

		public virtual IRegistro0100 CriarRegistro0100()
		{
		    Registro0100 = new Registro0100Default();
            return Registro0100;
        }

		public virtual List<IRegistro0150> Registro0150
		{
			get
			{
				return _registro0150;
			}
			// Clearing the index here makes the next lookup rebuild it from the newly assigned
			// list.
			set
			{
				_registro0150 = value;
				_indice0150 = null;
			}
		}

	    public virtual IRegistro0150 CriarRegistro0150()
	    {
	        return new Registro0150Default();
	    }

	    /// <summary>
	    /// The index is built before the add, so a first-time build covers only the older records
	    /// and the new one is then indexed once. A null COD_PART is kept in the list but not
	    /// indexed, and a duplicate code leaves the earlier record as the lookup result.
	    /// </summary>
	    public virtual void AdicionarRegistro0150(IRegistro0150 registro0150)
	    {
	        GarantirIndice0150();
	        Registro0150.Add(registro0150);

            if (HelperObject.IsNotNull(registro0150.COD_PART) && !_indice0150.ContainsKey(registro0150.COD_PART))
	        {
	            _indice0150.Add(registro0150.COD_PART, registro0150);
	        }
	    }

        /// <summary>
        /// The index entry is dropped only when it refers to this exact instance, so removing a
        /// later duplicate leaves the first record with that code findable.
        /// </summary>
        public virtual void RemoverRegistro0150(IRegistro0150 registro0150)
	    {
	        GarantirIndice0150();
	        Registro0150.Remove(registro0150);

            IRegistro0150 atual;
            if (HelperObject.IsNotNull(registro0150.COD_PART) &&
                _indice0150.TryGetValue(registro0150.COD_PART, out atual) && ReferenceEquals(atual, registro0150))
	        {
	            _indice0150.Remove(registro0150.COD_PART);
	        }
	    }

        /// <summary>
        /// A null code returns null without building the index.
        /// </summary>
        public IRegistro0150 ObterRegistro0150(string cod_part)
	    {
	        if (HelperObject.IsNull(cod_part))
	        {
	            return null;
	        }

	        GarantirIndice0150();

	        IRegistro0150 registro;
	        if (!_indice0150.TryGetValue(cod_part, out registro))
	        {
	            return null;
	        }

	        return registro;
	    }

	    /// <summary>
	    /// Skips null codes and keeps the first record per code, matching the rule used by
	    /// AdicionarRegistro0150.
	    /// </summary>
	    private void GarantirIndice0150()
	    {
	        if (HelperObject.IsNotNull(_indice0150))
	        {
	            return;
	        }

	        _indice0150 = new Dictionary<string, IRegistro0150>();

	        foreach (var registro in Registro0150.Where(x => HelperObject.IsNotNull(x.COD_PART)))
	        {
	            if (!_indice0150.ContainsKey(registro.COD_PART))
	            {
	                _indice0150.Add(registro.COD_PART, registro);
	            }
	        }
	    }

        public virtual List<IRegistro0190> Registro0190 { get; set; }

	    public virtual IRegistro0190 CriarRegistro0190()
	    {
	        return new Registro0190Default();
	    }

	    public virtual void AdicionarRegistro0190(IRegistro0190 registro0190)
	    {
	        Registro0190.Add(registro0190);
	    }

		public virtual List<IRegistro0200> Registro0200
		{
			get
			{
				return _registro0200;
			}
			// Both the index and the order list are cleared so GarantirIndice0200 rebuilds them
			// together. The rebuild copies list order as is, so an assigned list should already be
			// sorted by numeric COD_ITEM for the binary search to place items correctly.
			set
			{
				_registro0200 = value;
				_indice0200 = null;
				_ordens0200 = null;
			}
		}

	    public virtual IRegistro0200 CriarRegistro0200()
	    {
	        return new Registro0200Default();
	    }

	    /// <summary>
	    /// If the exact instance is not found among the records sharing its numeric code, it falls
	    /// back to a plain Remove and discards both structures so they rebuild. Otherwise it
	    /// removes the same position from both parallel lists to keep them aligned.
	    /// </summary>
	    public virtual void RemoverRegistro0200(IRegistro0200 registro0200)
	    {
	        GarantirIndice0200();

	        var posicao = ProcurarIndice0200(registro0200);
	        if (posicao < 0)
	        {
	            Registro0200.Remove(registro0200);
	            _indice0200 = null;
	            _ordens0200 = null;
	            return;
	        }

	        Registro0200.RemoveAt(posicao);
	        _ordens0200.RemoveAt(posicao);

            IRegistro0200 atual;
            if (HelperObject.IsNotNull(registro0200.COD_ITEM) &&
                _indice0200.TryGetValue(registro0200.COD_ITEM, out atual) && ReferenceEquals(atual, registro0200))
	        {
	            _indice0200.Remove(registro0200.COD_ITEM);
	        }
	    }

        /// <summary>
        /// Inserts at the upper bound of the numeric code, so records with equal codes keep their
        /// insertion order. Example: orders [1,3,3,7] and a new code "3" give position 3, which
        /// makes [1,3,3,3,7].
        /// </summary>
        public virtual void AdicionarRegistro0200(IRegistro0200 registro0200)
        {
            GarantirIndice0200();

            var ordem = HelperString.ToLong(registro0200.COD_ITEM);
            var posicao = ProcurarPosicaoPorOrdem(ordem);

            Registro0200.Insert(posicao, registro0200);
            _ordens0200.Insert(posicao, ordem);

            if (HelperObject.IsNotNull(registro0200.COD_ITEM) && !_indice0200.ContainsKey(registro0200.COD_ITEM))
            {
                _indice0200.Add(registro0200.COD_ITEM, registro0200);
            }
        }

        public IRegistro0200 ObterRegistro0200(string cod_item)
	    {
	        if (HelperObject.IsNull(cod_item))
	        {
	            return null;
	        }

	        GarantirIndice0200();

	        IRegistro0200 registro;
	        if (!_indice0200.TryGetValue(cod_item, out registro))
	        {
	            return null;
	        }

	        return registro;
	    }

	    private void GarantirIndice0200()
	    {
	        if (HelperObject.IsNotNull(_indice0200))
	        {
	            return;
	        }

	        // The order list is rebuilt from every record, including those with a null code, so it
	        // stays the same length as Registro0200.
	        _indice0200 = new Dictionary<string, IRegistro0200>();
	        _ordens0200 = new List<long>(Registro0200.Count);

	        foreach (var registro in Registro0200)
	        {
	            _ordens0200.Add(HelperString.ToLong(registro.COD_ITEM));

	            if (HelperObject.IsNotNull(registro.COD_ITEM) && !_indice0200.ContainsKey(registro.COD_ITEM))
	            {
	                _indice0200.Add(registro.COD_ITEM, registro);
	            }
	        }
	    }

	    /// <summary>
	    /// Upper-bound binary search that returns the first index whose order is greater than
	    /// ordem, or Count if there is none. Tracing [1,3,3,7] with 3: the midpoint 2 is not
	    /// greater, so inicio becomes 3. The midpoint 3 holds 7, so fim becomes 3 and the result is
	    /// 3. An empty list returns 0.
	    /// </summary>
	    private int ProcurarPosicaoPorOrdem(long ordem)
	    {
	        var inicio = 0;
            var fim = _ordens0200.Count;

            while (inicio < fim)
            {
                // Taking half the distance from inicio keeps the midpoint from overflowing int on
                // large counts.
                var meio = inicio + ((fim - inicio) / 2);
                if (_ordens0200[meio] > ordem)
                {
                    fim = meio;
                }
                else
                {
                    inicio = meio + 1;
                }
            }

            return inicio;
	    }

	    /// <summary>
	    /// Walks back from just before the upper bound while the orders stay equal, and compares by
	    /// reference. For code 3 in [1,3,3,7] it checks positions 2 and 1, then stops at 0. It
	    /// returns -1 when there is no match.
	    /// </summary>
	    private int ProcurarIndice0200(IRegistro0200 registro0200)
	    {
	        var ordem = HelperString.ToLong(registro0200.COD_ITEM);

            for (var i = ProcurarPosicaoPorOrdem(ordem) - 1; i >= 0 && _ordens0200[i] == ordem; i--)
	        {
	            if (ReferenceEquals(Registro0200[i], registro0200))
	            {
	                return i;
	            }
	        }

	        return -1;
	    }

        public virtual List<IRegistro0300> Registro0300 { get; set; }

	    public virtual IRegistro0300 CriarRegistro0300()
	    {
	        return new Registro0300Default();
	    }

        public virtual void AdicionarRegistro0300(IRegistro0300 registro0300)
	    {
	        Registro0300.Add(registro0300);
	    }

	    /// <summary>
	    /// Linear scan using string.Equals (ordinal, case-sensitive) that returns the first match,
	    /// or null when there is none.
	    /// </summary>
	    public IRegistro0300 ObterRegistro0300(string cod_ind_bem)
	    {
	        return Registro0300.FirstOrDefault(x => x.COD_IND_BEM.Equals(cod_ind_bem));
	    }

	    public virtual List<IRegistro0305> Registro0305 { get; set; }

	    public virtual IRegistro0305 CriarRegistro0305()
	    {
	        return new Registro0305Default();
	    }

	    public virtual void AdicionarRegistro0305(IRegistro0305 registro0305)
	    {
	        Registro0305.Add(registro0305);
	    }

		public virtual List<IRegistro0400> Registro0400
		{
			get
			{
				return _registro0400;
			}
			set
			{
				_registro0400 = value;
				_indice0400 = null;
			}
		}

	    public virtual IRegistro0400 CriarRegistro0400()
	    {
	        return new Registro0400Default();
	    }

	    /// <summary>
	    /// HashSet.Add ignores a code that is already present, so no containment check is needed
	    /// here.
	    /// </summary>
	    public virtual void AdicionarRegistro0400(IRegistro0400 registro0400)
	    {
	        GarantirIndice0400();
	        Registro0400.Add(registro0400);

	        if (HelperObject.IsNotNull(registro0400.COD_NAT))
	        {
	            _indice0400.Add(registro0400.COD_NAT);
	        }
	    }

	    /// <summary>
	    /// A null code returns false without building the set.
	    /// </summary>
	    public bool ContemRegistro0400(string cod_nat)
	    {
	        if (HelperObject.IsNull(cod_nat))
	        {
	            return false;
	        }

	        GarantirIndice0400();

	        return _indice0400.Contains(cod_nat);
	    }

	    private void GarantirIndice0400()
	    {
	        if (HelperObject.IsNotNull(_indice0400))
	        {
	            return;
	        }

	        _indice0400 = new HashSet<string>(Registro0400.Where(x => HelperObject.IsNotNull(x.COD_NAT)).Select(x => x.COD_NAT));
	    }

	    public virtual List<IRegistro0450> Registro0450
		{
			get
			{
				return _registro0450;
			}
			set
			{
				_registro0450 = value;
				_indice0450 = null;
			}
		}

	    public virtual IRegistro0450 CriarRegistro0450()
	    {
	        return new Registro0450Default();
	    }

	    /// <summary>
	    /// Keys are normalized, so texts that differ only by case or by leading/trailing spaces
	    /// share one entry, which stays the first one added.
	    /// </summary>
	    public virtual void AdicionarRegistro0450(IRegistro0450 registro0450)
	    {
	        GarantirIndice0450();
	        Registro0450.Add(registro0450);

	        var chave = ChaveTexto(registro0450.TXT);
	        if (HelperObject.IsNotNull(chave) && !_indice0450.ContainsKey(chave))
	        {
	            _indice0450.Add(chave, registro0450);
	        }
	    }

	    /// <summary>
	    /// The query is normalized the same way, so " abc " finds a record whose TXT is "ABC".
	    /// </summary>
	    public IRegistro0450 ObterRegistro0450PorTexto(string txt)
	    {
	        var chave = ChaveTexto(txt);
	        if (HelperObject.IsNull(chave))
	        {
	            return null;
	        }

	        GarantirIndice0450();

	        IRegistro0450 registro;
	        if (!_indice0450.TryGetValue(chave, out registro))
	        {
	            return null;
	        }

	        return registro;
	    }

	    private void GarantirIndice0450()
	    {
	        if (HelperObject.IsNotNull(_indice0450))
	        {
	            return;
	        }

	        _indice0450 = new Dictionary<string, IRegistro0450>();
	        foreach (var registro in Registro0450)
	        {
	            var chave = ChaveTexto(registro.TXT);
	            if (HelperObject.IsNotNull(chave) && !_indice0450.ContainsKey(chave))
	            {
	                _indice0450.Add(chave, registro);
	            }
	        }
	    }

        public virtual List<IRegistro0460> Registro0460
		{
			get
			{
				return _registro0460;
			}
			set
			{
				_registro0460 = value;
				_indice0460 = null;
			}
		}

	    public virtual IRegistro0460 CriarRegistro0460()
	    {
	        return new Registro0460Default();
	    }

	    /// <summary>
	    /// Same lazy indexing as the 0450 records: build first, then add, with the first record
	    /// winning per normalized text.
	    /// </summary>
	    public virtual void AdicionarRegistro0460(IRegistro0460 registro0460)
	    {
	        GarantirIndice0460();
	        Registro0460.Add(registro0460);

	        var chave = ChaveTexto(registro0460.TXT);
	        if (HelperObject.IsNotNull(chave) && !_indice0460.ContainsKey(chave))
	        {
	            _indice0460.Add(chave, registro0460);
	        }
	    }

	    public IRegistro0460 ObterRegistro0460PorTexto(string txt)
	    {
	        var chave = ChaveTexto(txt);
	        if (HelperObject.IsNull(chave))
	        {
	            return null;
	        }

	        GarantirIndice0460();

	        IRegistro0460 registro;
	        if (!_indice0460.TryGetValue(chave, out registro))
	        {
	            return null;
	        }

	        return registro;
	    }

	    private void GarantirIndice0460()
	    {
	        if (HelperObject.IsNotNull(_indice0460))
	        {
	            return;
	        }

	        _indice0460 = new Dictionary<string, IRegistro0460>();
	        foreach (var registro in Registro0460)
	        {
	            var chave = ChaveTexto(registro.TXT);
	            if (HelperObject.IsNotNull(chave) && !_indice0460.ContainsKey(chave))
	            {
	                _indice0460.Add(chave, registro);
	            }
	        }
	    }

	    /// <summary>
	    /// Uppercases with the current culture, then trims; null stays null so callers can skip the
	    /// record.
	    /// </summary>
	    private static string ChaveTexto(string texto)
	    {
	        return HelperObject.IsNull(texto) ? null : texto.ToUpper().Trim();
	    }

        public virtual List<IRegistro0500> Registro0500 { get; set; }

	    public virtual IRegistro0500 CriarRegistro0500()
	    {
	        return new Registro0500Default();
	    }

	    public virtual void AdicionarRegistro0500(IRegistro0500 registro0500)
	    {
	        Registro0500.Add(registro0500);
	    }

	    /// <summary>
	    /// Same ordinal first-match linear scan as ObterRegistro0300, keyed on COD_CTA.
	    /// </summary>
	    public IRegistro0500 ObterRegistro0500(string cod_cta)
	    {
	        return Registro0500.FirstOrDefault(x => x.COD_CTA.Equals(cod_cta));
	    }

		public virtual List<IRegistro0600> Registro0600 { get; set; }

	    public virtual IRegistro0600 CriarRegistro0600()
	    {
	        return new Registro0600Default();
	    }

	    public virtual void AdicionarRegistro0600(IRegistro0600 registro0600)
	    {
	        Registro0600.Add(registro0600);
	    }

		/// <summary>
		/// Adds this record's own count to the counts of its children. The null-conditional
		/// operators make an unset single record or a null list count as 0.
		/// </summary>
		public override int Contador
		{
			get
			{
				return base.Contador +
					   (Registro0005?.Contador ?? 0) +
						(Registro0015?.Sum(r => r.Contador) ?? 0) +
						(Registro0100?.Contador ?? 0) +
						(Registro0150?.Sum(r => r.Contador) ?? 0) +
						(Registro0190?.Sum(r => r.Contador) ?? 0) +
						(Registro0200?.Sum(r => r.Contador) ?? 0) +
						(Registro0300?.Sum(r => r.Contador) ?? 0) +
						(Registro0305?.Sum(r => r.Contador) ?? 0) +
						(Registro0400?.Sum(r => r.Contador) ?? 0) +
						(Registro0450?.Sum(r => r.Contador) ?? 0) +
						(Registro0460?.Sum(r => r.Contador) ?? 0) +
						(Registro0500?.Sum(r => r.Contador) ?? 0) +
						(Registro0600?.Sum(r => r.Contador) ?? 0);
			}
		}

		/// <summary>
		/// Writes REG in a 4-character field and the integer of IND_MOV, formatted with the
		/// invariant culture, in a 1-character field, then appends the delimiter and trims the
		/// result.
		/// </summary>
		public override string Layout()
		{
			return (string.Empty + ""
					+ Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)
					+ Formatos.FormatarAlfanumericoSpedFiscal(((int)IND_MOV).ToString(CultureInfo.InvariantCulture), 1, true, true) + ""
					+ Formatos.Delimitador).Trim();
		}
	}
}
