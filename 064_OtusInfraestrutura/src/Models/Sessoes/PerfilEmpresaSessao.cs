/*
 * Bundles one company with the access restrictions that apply to it, for use as one selectable
 * profile in a session. The constructor copies the company's Sistema, and the Configuracao is
 * attached afterwards through SetarConfiguracao.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Infraestrutura.Models.Sessoes
{
    public class PerfilEmpresaSessao
    {
        public PerfilEmpresaSessao(Pessoa empresa, IEnumerable<Restricao> restricoes)
        {
            Empresa = empresa;
            Restricoes = restricoes;

            // Read once here, so a later change to the company's Sistema is not seen by this
            // profile. A null empresa throws at this line.
            Sistema = empresa.Sistema;
        }

        public Pessoa Empresa { get; protected set; }
        public IEnumerable<Restricao> Restricoes { get; protected set; }

        public MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Sistema Sistema { get; protected set; }

        public Configuracao Configuracao { get; protected set; }

        public void SetarConfiguracao(Configuracao configuracao)
        {
            Configuracao = configuracao;
        }
    }
}
