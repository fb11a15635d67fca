/*
 * Wraps the Composicao records of the file always named TabIndiceTecnicoProducao.txt. The records
 * are stored through ToListEmptyWhenNull at construction and exposed only as IEnumerable.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class PafEcfArquivoTabelaIndiceTecnicoProducao : PafEcfDefault
    {
        public PafEcfArquivoTabelaIndiceTecnicoProducao(IEnumerable<Composicao> composicoes)
        {
            Composicoes = composicoes.ToListEmptyWhenNull();
        }

        public override string Nome => "TabIndiceTecnicoProducao.txt";
        public IEnumerable<Composicao> Composicoes { get; }
    }
}
