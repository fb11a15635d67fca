/*
 * Merges the emitters, recipients and carriers of fiscal documents into one list of Pessoa, with
 * one entry per distinct CPF or CNPJ. For each document number it looks up the first matching
 * party of each kind. It builds the person from the first match found, taking recipient, then
 * emitter, then carrier, and marks every role that matched. Each call appends to Pessoas and
 * restarts the id counter at 0.
 */
#region Usings

using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace TalriBex.ServiceDfe.Objects.Pessoas
{
    public class PessoaLista
    {
        public PessoaLista()
        {
            Pessoas = new List<Pessoa>();
        }

        public void ProcessarPessoas(IEnumerable<Emit> fornecedores, IEnumerable<Dest> clientes, IEnumerable<Transporta> transportadoras)
        {
            // Emitters contribute only their CNPJ, while recipients and carriers use their CPF
            // when present and otherwise their CNPJ. Union already drops repeats, and the GroupBy
            // keeps one value per key. For example, emitter CNPJ A, recipient CPF B and carrier
            // CNPJ A give the keys A and B.
            var cpfCnpjPessoas = fornecedores.Select(p => p.CNPJ)
                .Union(clientes.Select(p => p.CPF.IsNotNullOrEmpty() ? p.CPF : p.CNPJ))
                .Union(transportadoras.Select(p => p.CPF.IsNotNullOrEmpty() ? p.CPF : p.CNPJ))
                .GroupBy(p => p, (p) => p)
                .Select(p => p.FirstOrDefault());

            // Shared with every Pessoa built below, so ids run 1, 2, 3 in the order of the
            // distinct documents.
            int contador = 0;

            foreach (var documento in cpfCnpjPessoas)
            {
                // Each lookup matches the key against either CNPJ or CPF and takes the first party
                // found, so later parties with the same number are ignored.
                var fornecedor = fornecedores.FirstOrDefault(p => p.CNPJ == documento || p.CPF == documento);
                var cliente = clientes.FirstOrDefault(p => p.CNPJ == documento  || p.CPF == documento);
                var transportadora = transportadoras.FirstOrDefault(p => p.CNPJ == documento || p.CPF == documento);
                Pessoa pessoa = null;
                
                // The recipient is checked first, so its name and address win when the same number
                // also appears as emitter or carrier.
                if (cliente != null)
                {
                    pessoa = new Pessoa(ref contador, cliente.xNome, String.Empty, cliente.CNPJ, cliente.CPF, cliente.idEstrangeiro, 
                        cliente.ISUF, cliente.enderDest?.xLgr, cliente.enderDest?.nro, cliente.enderDest?.xCpl, 
                        cliente.enderDest?.xBairro, cliente.enderDest?.stringCep, cliente.enderDest?.UF, 
                        cliente.enderDest?.cMun ?? 0, cliente.enderDest?.cPais ?? 0, cliente.IE, cliente.IM, 
                        cliente.email, cliente.enderDest?.fone);
                    pessoa.SetarCliente();
                }

                if (fornecedor != null)
                {
                    // The ?? reuses the person already built from the recipient and only adds the
                    // supplier role, so the emitter's fields are read only when no recipient
                    // matched.
                    pessoa = pessoa ?? new Pessoa(ref contador, fornecedor.xNome, fornecedor.xFant, fornecedor.CNPJ, fornecedor.CPF, 
                        String.Empty, String.Empty, fornecedor.enderEmit.xLgr, fornecedor.enderEmit.nro, fornecedor.enderEmit.xCpl, 
                        fornecedor.enderEmit.xBairro, fornecedor.enderEmit.stringCep, fornecedor.enderEmit.UF, fornecedor.enderEmit.cMun, 
                        fornecedor.enderEmit.cPais, fornecedor.IE, fornecedor.IM, String.Empty, fornecedor.enderEmit.fone);
                    pessoa.SetarFornecedor();
                }

                if (transportadora != null)
                {
                    // A carrier has no structured address here, so it gets fixed street number,
                    // district and CEP values, country code 1058, and the municipality of the
                    // selected company from InformacaoPadrao.
                    pessoa = pessoa ?? new Pessoa(ref contador, transportadora.xNome, String.Empty, transportadora.CNPJ, transportadora.CPF, 
                        String.Empty, String.Empty, transportadora.xEnder, "999", String.Empty, "Não informado", "00000000", String.Empty, 
                        InformacaoPadrao.MunicipioCodigoIbgeEmpresaSelecionada, 1058, transportadora.IE, String.Empty, String.Empty, String.Empty);
                    pessoa.SetarTransportadora();
                }
                
                Pessoas.Add(pessoa);
            }
        }

        public IList<Pessoa> Pessoas { get; }
    }
}
