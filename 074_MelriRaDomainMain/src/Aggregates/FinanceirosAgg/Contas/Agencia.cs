/*
 * Concrete bank-branch account that fixes AgenciaBase to the Banco type. It adds no state or logic
 * of its own and passes every argument, including the optional CNPJ, address, active flag, version
 * and id, straight to the base constructor.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    public class Agencia : AgenciaBase<Banco>
    {
        public Agencia(string descricao, string codigoContabil, string numeroAgencia, string digitoAgencia, string numeroConta, string digitoConta
            , Banco banco, string cnpjBanco = null, Endereco enderecoBanco = null, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) :
            base(descricao, codigoContabil, numeroAgencia, digitoAgencia, numeroConta, digitoConta, banco, cnpjBanco, enderecoBanco, ativo, versao, id)
        { }
    }
}
