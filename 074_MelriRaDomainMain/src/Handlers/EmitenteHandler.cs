/*
 * Keeps the locally stored issuer companies in step with the company list held in the injected
 * Habilitacao whenever an administrator user has been added. It loads the local issuers, may
 * refresh the active headquarters record and reload them, then walks the local branches. Branches
 * missing from the list are deactivated, and matched ones are updated and reactivated. Finally,
 * each listed company with no local counterpart is added, with events raised for it. Companies
 * match on CpfCnpj, and also on the state registration digits when the stripped document has 11
 * characters.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Habilitacao = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Habilitacao;

namespace MelriRa.Domain.Main.Handlers
{
	[DoNotVirtualize]
	public class EmitenteHandler : IDomainEventHandler<DepoisAdicionarEntityEvent<UsuarioAdministrador>>
	{
		private readonly IPessoaRepositoryRead _pessoaRepository;
		private readonly IRepositoryWrite<Pessoa> _pessoaRepositoryWrite;
		private readonly Habilitacao _habilitacao;
		/// <summary>
		/// VerificaBaseDeFilialDesativada compares the stripped documents against this value, and a
		/// match forces the headquarters refresh.
		/// </summary>
		public string Cnpj => "11222333000181";

		public EmitenteHandler(IPessoaRepositoryRead pessoaRepositoryRead,
			IRepositoryWrite<Pessoa> pessoaRepositoryWrite,
			Habilitacao habilitacao)
		{
			_pessoaRepository = pessoaRepositoryRead;
			_pessoaRepositoryWrite = pessoaRepositoryWrite;
			_habilitacao = habilitacao;
		}

        public void Handle(DepoisAdicionarEntityEvent<UsuarioAdministrador> domainEvent)
		{
			//Buscar da base local as empresas existentes
            var pessoasLocalSalvas = _pessoaRepository.Find(PessoaSpecifications.PorEmitente());
			var emitentesLocalSalvos = pessoasLocalSalvas.OfType<Emitente>().ToListEmptyWhenNull();

			// Passed by ref so that, after a refresh, both collections are reloaded before the
			// branch loop reads them.
			VerificaBaseDeFilialDesativada(ref pessoasLocalSalvas, ref emitentesLocalSalvos);

			//Verifica as filiais salvas na base local
            foreach (var emitente in emitentesLocalSalvos.OfType<Filial>())
            {
                // A branch is deactivated when no listed company shares its CpfCnpj. The lookup
                // below then also finds nothing for it, since both lookups require an equal
                // CpfCnpj, so it is not reactivated.
                if (_habilitacao.Empresas.All(x => x.CpfCnpj != emitente.CpfCnpj))
                {
                    DesativarEmpresa(emitente);
                }


				// A document stripping to 11 characters matches only when the state registration
				// digits are also equal. Any other length, such as 14, matches on CpfCnpj alone.
				var empresao = emitente.CpfCnpj.RemoveCaracteresAlfanumerico().Length == 11 
					? _habilitacao.Empresas.FirstOrDefault(x => x.CpfCnpj == emitente.CpfCnpj 
						&& x.Carteira.Ie.Numero.ApenasNumeros().Equals(emitente.Carteira.Ie.Numero.ApenasNumeros())) 
					: _habilitacao.Empresas.FirstOrDefault(x => x.CpfCnpj == emitente.CpfCnpj);
                if (!empresao.IsNull())
                {
					var atualizarEmitente = emitente.AtualizarEmitente(empresao);
                    SalvarAtividadeEmpresa(atualizarEmitente);
				}
			}

			//Percorrer a relação geral de usuários/empresa 
			foreach (var empresa in _habilitacao.Empresas)
			{
				//Verifica se a empresa em questão existe na base local
                if ((empresa.CpfCnpj.RemoveCaracteresAlfanumerico().Length == 11 
									? emitentesLocalSalvos.FirstOrDefault(
                                        x => x.CpfCnpj == empresa.CpfCnpj 
											     && x.Carteira.Ie.Numero.ApenasNumeros().Equals(empresa.Carteira.Ie.Numero.ApenasNumeros())) 
                                    : emitentesLocalSalvos.FirstOrDefault(
										x => x.CpfCnpj == empresa.CpfCnpj)) == null)
				{
                    // The cast is needed because the write repository is typed to Pessoa.
                    _pessoaRepositoryWrite.Add((Pessoa)empresa);
	
					DomainEvent.Raise(new PersistiuEmitenteDomainEvent(empresa));


					empresa.ToDo<Matriz>(matriz =>
					{
						DomainEvent.Raise(new DepoisAdicionarEntityEvent<Matriz>(matriz));
					});
					empresa.ToDo<Filial>(filial =>
					{
						DomainEvent.Raise(new DepoisAdicionarEntityEvent<Filial>(filial));
					});
				}
			}
		}

		private void VerificaBaseDeFilialDesativada(ref IEnumerable<Pessoa> pessoasLocalSalvas, ref List<Emitente> emitentesLocalSalvos)
		{
			var matriz = (Matriz)_habilitacao.Matriz;

            // Only the first active Matriz is considered. If none exists, both collections are
            // left unchanged.
            var emitente = emitentesLocalSalvos.FirstOrDefault(x => x.Ativo && x is Matriz);
            if (emitente.IsNull())
                return;

            // The first clause compares the stored CpfCnpj unstripped against the stripped
            // headquarters document.
            if (emitente.CpfCnpj == matriz.CpfCnpj.RemoveCaracteresAlfanumerico()
                || emitente.CpfCnpj.RemoveCaracteresAlfanumerico() == Cnpj
                || matriz.CpfCnpj.RemoveCaracteresAlfanumerico() == Cnpj)
            {
                var filialDaBase = (Emitente)emitente.AtualizarMatrizDaBase(_habilitacao);
                SalvarAtividadeEmpresa(filialDaBase);

                //Buscar da base local as empresas existentes
                pessoasLocalSalvas = _pessoaRepository.Find(PessoaSpecifications.PorEmitente());
				emitentesLocalSalvos = pessoasLocalSalvas.OfType<Emitente>().ToListEmptyWhenNull();
            }
		}


		/// <summary>
		/// Ativar runs before Update so the stored record is saved as active, and the persisted
		/// event is raised only after the update.
		/// </summary>
		private void SalvarAtividadeEmpresa(Emitente a)
		{
			a.Ativar();
            _pessoaRepositoryWrite.Update(a);

			DomainEvent.Raise(new PersistiuEmitenteDomainEvent(a));
        }

		/// <summary>
		/// Unlike SalvarAtividadeEmpresa, this raises no domain event after updating.
		/// </summary>
		private void DesativarEmpresa(Pessoa a)
        {
            a.Desativar();
            _pessoaRepositoryWrite.Update(a);
        }
    }
}
