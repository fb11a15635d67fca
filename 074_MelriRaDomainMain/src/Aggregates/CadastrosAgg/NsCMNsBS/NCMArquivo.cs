/*
 * Turns one already split line of the tax-code file into an NCM object, reading each field by the
 * column index the header dictionary gives for its name and passing the values through the
 * NCMNBSFactory builder.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    public class NCMArquivo : Arquivo<NCM>
    {
        #region Construtores

        public NCMArquivo(IReadOnlyDictionary<string, int> dicionario) : base(dicionario) { }

        #endregion

        public override NCM Processar(string[] conteudo)
        {
            // An empty or non-numeric ex column leaves excecaoFiscal at 0 instead of failing.
            int.TryParse(conteudo[Dicionario["ex"]], out int excecaoFiscal);

            return NCMNBSFactory.Init()
              .SetarTipo(conteudo[Dicionario["tipo"]])
              .SetarCodigo(conteudo[Dicionario["codigo"]])
              .SetarFonte(conteudo[Dicionario["fonte"]])
              .SetarChave(conteudo[Dicionario["chave"]])
              .SetarDescricao(conteudo[Dicionario["descricao"]].Replace('-', ' ').Trim())
              .SetarExcecaoFiscal(excecaoFiscal)
              .SetarAliquotaEstadual(Convert.ToDecimal(conteudo[Dicionario["estadual"]].Replace('.', ',')))
              .SetarAliquotaImportacao(Convert.ToDecimal(conteudo[Dicionario["importadosfederal"]].Replace('.', ',')))
              .SetarAliquotaNacional(Convert.ToDecimal(conteudo[Dicionario["nacionalfederal"]].Replace('.', ','))).Criar() as NCM;

        }

    }
}
