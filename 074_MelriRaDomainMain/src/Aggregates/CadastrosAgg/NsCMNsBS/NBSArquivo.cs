/*
 * Turns one already-split line of a rate table into an NBS entry. It looks up each field's
 * position by name in the dictionary given to the base class and feeds the values through the
 * NCMNBSFactory builder.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    using System;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting;

    public class NBSArquivo :
        Arquivo<NBS>
    {
        public NBSArquivo(IReadOnlyDictionary<string, int> dicionario) : base(dicionario)
        {
        }

        /// <summary>
        /// A missing name in Dicionario throws KeyNotFoundException, and a position beyond the
        /// array throws IndexOutOfRangeException. The `as` cast returns null if the factory builds
        /// something other than NBS.
        /// </summary>
        public override NBS Processar(string[] conteudo)
        {
            return FluentFactory<NCMNBSFactory>.Init()
                .SetarTipo(conteudo[Dicionario["tipo"]])
                .SetarCodigo(conteudo[Dicionario["codigo"]])
                .SetarFonte(conteudo[Dicionario["fonte"]])
                .SetarChave(conteudo[Dicionario["chave"]])
                .SetarDescricao(conteudo[Dicionario["descricao"]].Replace('-', ' ').Trim())
                .SetarAliquotaMunicipal(Convert.ToDecimal(conteudo[Dicionario["municipal"]].Replace('.', ',')))
                .SetarAliquotaImportacao(Convert.ToDecimal(conteudo[Dicionario["importadosfederal"]].Replace('.', ',')))
                .SetarAliquotaNacional(Convert.ToDecimal(conteudo[Dicionario["nacionalfederal"]].Replace('.', ',')))
                .Criar() as NBS;
        }
    }
}
