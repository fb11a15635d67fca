/*
 * Collects Nome, document strings, DataNascimento, Endereco, two TelefoneDto values, Email and
 * five sequences of movement, RecebimentoDto and PagamentoDto entries into one object. Every
 * reference-typed property starts non-null through the field initializers at the bottom, and its
 * setter throws ArgumentNullException on null, so readers can dereference or enumerate without
 * checks. Absence is shown by a null-object instance or an empty sequence instead of null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class HistoricoPessoaDto
{
    /// <summary>
    /// Same guard as every string property here: null throws, while an empty string is accepted and
    /// is also the starting value.
    /// </summary>
    public string Nome
    {
        get => nome;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            nome = value;
        }
    }

    public string TituloCpfCnpj
    {
        get => tituloCpfCnpj;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            tituloCpfCnpj = value;
        }
    }

    public string CpfCnpj
    {
        get => cpfCnpj;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            cpfCnpj = value;
        }
    }

    public string Rg
    {
        get => rg;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            rg = value;
        }
    }

    public string Ie
    {
        get => ie;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            ie = value;
        }
    }

    /// <summary>
    /// DataNascimento has no guard and reads DateTime.MinValue until something is assigned.
    /// </summary>
    public DateTime DataNascimento { get; set; } = DateTime.MinValue;

    /// <summary>
    /// To clear the address, assign an EnderecoDtoNull; null throws.
    /// </summary>
    public EnderecoDto Endereco
    {
        get => endereco;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            endereco = value;
        }
    }

    public TelefoneDto Telefone
    {
        get => telefone;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            telefone = value;
        }
    }

    /// <summary>
    /// Celular shares the TelefoneDto type with Telefone but gets its own TelefoneDtoNull default,
    /// so the two never start as the same instance.
    /// </summary>
    public TelefoneDto Celular
    {
        get => celular;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            celular = value;
        }
    }

    /// <summary>
    /// Plain int with no range check; this class gives its values no meaning.
    /// </summary>
    public int TipoCadastro { get; set; }

    public string Email
    {
        get => email;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            email = value;
        }
    }

    /// <summary>
    /// Stores the sequence reference as given, without copying or enumerating it, so a deferred
    /// LINQ query assigned here runs again on each enumeration.
    /// </summary>
    public IEnumerable<HistoricoPessoaMovimentacaoDto> Movimentacoes
    {
        get => movimetacoes;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            movimetacoes = value;
        }
    }

    /// <summary>
    /// Nothing here checks that an entry belongs in the quitados list rather than the pendentes
    /// one.
    /// </summary>
    public IEnumerable<RecebimentoDto> RecebimentosQuitados
    {
        get => recebimentosQuitados;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            recebimentosQuitados = value;
        }
    }

    public IEnumerable<RecebimentoDto> RecebimentosPendentes
    {
        get => recebimentosPendentes;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            recebimentosPendentes = value;
        }
    }

    public IEnumerable<PagamentoDto> PagamentosQuitados
    {
        get => pagamentosQuitados;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            pagamentosQuitados = value;
        }
    }

    public IEnumerable<PagamentoDto> PagamentosPendentes
    {
        get => pagamentosPendentes;
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            pagamentosPendentes = value;
        }
    }

    /// <summary>
    /// Field initializers run before any constructor body, so placing them below the properties
    /// does not change the defaults.
    /// </summary>
    private string nome = string.Empty;
    private string tituloCpfCnpj = string.Empty;
    private string cpfCnpj = string.Empty;
    private string rg = string.Empty;
    private string ie = string.Empty;
    private EnderecoDto endereco = new EnderecoDtoNull();
    private TelefoneDto telefone = new TelefoneDtoNull();
    private TelefoneDto celular = new TelefoneDtoNull();
    private string email = string.Empty;
    private IEnumerable<HistoricoPessoaMovimentacaoDto> movimetacoes = Enumerable.Empty<HistoricoPessoaMovimentacaoDto>();
    /// <summary>
    /// Enumerable.Empty&lt;RecebimentoDtoNull&gt;() converts to IEnumerable&lt;RecebimentoDto&gt;
    /// by covariance; it yields no items, so its element type has no effect on readers.
    /// </summary>
    private IEnumerable<RecebimentoDto> recebimentosQuitados = Enumerable.Empty<RecebimentoDtoNull>();
    private IEnumerable<RecebimentoDto> recebimentosPendentes = Enumerable.Empty<RecebimentoDtoNull>();
    private IEnumerable<PagamentoDto> pagamentosQuitados = Enumerable.Empty<PagamentoDtoNull>();
    private IEnumerable<PagamentoDto> pagamentosPendentes = Enumerable.Empty<PagamentoDtoNull>();
}
