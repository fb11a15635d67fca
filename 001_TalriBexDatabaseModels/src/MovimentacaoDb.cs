/*
 * Read-only record of a movement. It holds a long number, a person id and name, a type text, an
 * integer situation code, an access key, an emission date, and the Ecf and Coo values: a COO
 * number, a manufacture number and a sequential number. Every property is get-only, so an instance
 * from the parameterless constructor keeps its defaults.
 */
using System;

namespace TalriBex.Database.Models
{
    public class MovimentacaoDb : BaseDb
    {
        public MovimentacaoDb()
        {
        }

        /// <summary>
        /// The arguments are positional, and five of them are strings (idPessoa, nomePessoa,
        /// chaveAcesso, numeroFabricacaoEcf, tipoMovimentacao), so swapped values still compile.
        /// tipoMovimentacao comes after the Ecf manufacture number, not next to the person data.
        /// </summary>
        public MovimentacaoDb(string objectId, int identificador, long numero, string idPessoa, string nomePessoa, int situacaoMovimentacao, string chaveAcesso, int numeroCoo, DateTime dataEmissao, string numeroFabricacaoEcf, string tipoMovimentacao, int numeroSequencialEcf) : base(objectId, identificador)
        {
            Numero = numero;
            IdPessoa = idPessoa;
            NomePessoa = nomePessoa;
            NumeroCoo = numeroCoo;
            SituacaoMovimentacao = situacaoMovimentacao;
            ChaveAcesso = chaveAcesso;
            DataEmissao = dataEmissao;
            NumeroFabricacaoEcf = numeroFabricacaoEcf;
            TipoMovimentacao = tipoMovimentacao;
            NumeroSequencialEcf = numeroSequencialEcf;
        }

        public long Numero { get; }
        public string IdPessoa { get; }
        public string NomePessoa { get; }
        public string TipoMovimentacao { get; }
        public int SituacaoMovimentacao { get; }
        public string ChaveAcesso { get; }
        public int NumeroCoo { get; }
        public DateTime DataEmissao { get; }
        public string NumeroFabricacaoEcf { get; }
        public int NumeroSequencialEcf { get; }

    }
}
