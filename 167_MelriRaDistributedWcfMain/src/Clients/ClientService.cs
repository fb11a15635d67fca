/*
 * Client-side gateway that gives callers typed WCF channels and runs every call through one
 * error-translation path. Canal asks CriarCanal for a channel, which returns one cached under the
 * contract's type name or builds one with a factory chosen by the contract's attributes, then runs
 * the caller's delegate and rethrows WCF failures as plain Exception messages. A communication
 * failure triggers Reiniciar, which closes and drops every cached channel and then calls the
 * information service again. Credentials live in a static field shared by all instances, are set
 * through the fluent Setar methods, and are read only when a channel is first built.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Encodings;
using MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Distributed.Wcf.Main.Clients
{
	public sealed class ClientService : IClientService, IDisposable
	{
		private readonly EndPointWcf _endPoint;
		/// <summary>
		/// Static, so every ClientService instance reads and replaces the same credentials, and
		/// constructing any new instance resets them to empty strings for all instances.
		/// </summary>
		private static Credentials _credentials;
		private readonly object _sync = new object();
		/// <summary>
		/// Keyed by the contract's simple type name; not readonly because Dispose sets it to null.
		/// </summary>
		private ConcurrentDictionary<string, ICommunicationObject> _channels;

		public ClientService(EndPointWcf endPoint)
		{
			_endPoint = endPoint;
			_channels = new ConcurrentDictionary<string, ICommunicationObject>();
			// Every instance starts from empty credentials, and this also resets them for every
			// other instance sharing the static field; the Setar methods fill them in afterwards.
			CriarCredentials("", "", "", "");
		}

		public void SetarXmlKey(string xmlKey)
		{
		}

		private string Inicializar()
		{
			// Goes through the same Canal path as callers, so a failure here is translated into an
			// Exception the same way.
			InformacaoServidorDto informacaoServidorDto = Canal<IInformacaoModuleService, InformacaoServidorDto>(service => service.ObterInformacoes());
			SetarXmlKey(informacaoServidorDto.XmlKey);

			return informacaoServidorDto.Release.ToStringEmptyWhenNull();
		}

		public ClientService SetarNomeUsuario(string nomeUsuario)
		{
			// Credentials is rebuilt rather than edited: each setter copies the three other fields
			// from the current object and swaps in one new value, then returns this so calls
			// chain, e.g. SetarIdEmpresa(x).SetarNomeUsuario(y).
			CriarCredentials(_credentials.IdEmpresa, nomeUsuario, _credentials.Senha, _credentials.IdToken);
			return this;
		}

		private void CriarCredentials(string idEmpresa = "", string nomeUsuario = "", string senha = "", string token = "")
		{
			_credentials = new Credentials(idEmpresa, nomeUsuario, senha, token);
		}

		public ClientService SetarSenha(string senha)
		{
			CriarCredentials(_credentials.IdEmpresa, _credentials.NomeUsuario, senha, _credentials.IdToken);
			return this;
		}

		public ClientService SetarIdEmpresa(string idEmpresa)
		{
			CriarCredentials(idEmpresa, _credentials.NomeUsuario, _credentials.Senha, _credentials.IdToken);
			return this;
		}

		public ClientService SetarIdToken(string token)
		{
			CriarCredentials(_credentials.IdEmpresa, _credentials.NomeUsuario, _credentials.Senha, token);
			return this;
		}

		public void Canal<TContract>(Action<TContract> action)
		{
			ICommunicationObject iCommunicationObject = CriarCanal<TContract>();
			// Catch order matters: FaultException<T> derives from FaultException, and both, like
			// EndpointNotFoundException, derive from CommunicationException, so the specific
			// clauses must come first or those errors would fall into the restart branch.
			// TimeoutException is a separate type and is caught on its own.
			try
			{
				// A null action still creates and caches the channel but invokes nothing.
				action?.Invoke((TContract)iCommunicationObject);
			}
			catch (FaultException<ApplicationServiceError> fe)
			{
				throw new Exception(fe.Message);
			}
			catch (FaultException fe2)
			{
				throw new Exception(fe2.Message);
			}
			catch (EndpointNotFoundException)
			{
				throw new Exception("Falha ao acessar endereço do serviço. Tente novamente!");
			}
			catch (CommunicationException)
			{
				// Only generic communication failures rebuild the channel cache; the caller still
				// receives an exception and has to repeat the call.
				Reiniciar();
				throw new Exception("Falha de comunicação");
			}
			catch (TimeoutException)
			{
				throw new Exception("Timeout");
			}
		}

		public string Reiniciar()
		{
			// The lock makes close, clear and reinitialize one step relative to Dispose and to
			// other restarts.
			lock (_sync)
			{
				FecharCanais();
				_channels.Clear();
				return Inicializar();
			}
		}

		private ICommunicationObject CriarCanal<TContract>()
		{
			// A cached channel is returned at once, without checking the attributes or the current
			// credentials again.
			_channels.TryGetValue(typeof(TContract).Name, out var value);
			if (value != null)
			{
				return value;
			}

			// A contract marked Protected gets the protected factory with its default encryption,
			// and one marked NoProtected gets the same factory with ContentEncryptionType.None.
			// Any other contract gets the basic factory, which receives no credentials. Protected
			// is checked first, so a contract carrying both attributes is encrypted.
			if (typeof(TContract).GetCustomAttributes(typeof(ProtectedAttribute), inherit: true).Length != 0)
			{
				value = new ChannelFactoryProtegido(_endPoint, _credentials).CriarCanal<TContract>() as ICommunicationObject;
			}
			else if (typeof(TContract).GetCustomAttributes(typeof(NoProtectedAttribute), inherit: true).Length != 0)
			{
				value = new ChannelFactoryProtegido(_endPoint, _credentials, ContentEncryptionType.None).CriarCanal<TContract>() as ICommunicationObject;
			}

			else
			{
				value = new ChannelFactoryBasico(_endPoint).CriarCanal<TContract>() as ICommunicationObject;
			}
			// AddOrUpdate stores this channel even if another thread has added one under the same
			// name in the meantime.
			_channels.AddOrUpdate(typeof(TContract).Name, (string s) => value, (string s, ICommunicationObject o) => value);
			return value;
		}

		public TResult Canal<TContract, TResult>(Func<TContract, TResult> func)
		{
			ICommunicationObject iCommunicationObject = CriarCanal<TContract>();
			try
			{
				return func((TContract)iCommunicationObject);
			}
			catch (FaultException<ApplicationServiceError> fe)
			{
				throw new Exception(fe.Message);
			}
			catch (FaultException fe2)
			{
				throw new Exception(fe2.Message);
			}
			catch (EndpointNotFoundException)
			{
				throw new Exception("Falha ao acessar endereço do serviço. Tente novamente!");
			}
			catch (CommunicationException)
			{
				Reiniciar();
				throw new Exception("Falha de comunicação");
			}
			catch (TimeoutException)
			{
				throw new Exception("Timeout");
			}
		}

		private void FecharCanais()
		{
			foreach (var item in _channels)
			{
				// A faulted WCF communication object throws on Close, so it is aborted instead;
				// all other states get a graceful Close.
				if (item.Value.State == CommunicationState.Faulted)
				{
					item.Value.Abort();
				}
				else
				{
					item.Value.Close();
				}
			}
		}

		~ClientService()
		{
			Dispose(disposeManaged: false);
		}

		public void Dispose()
		{
			Dispose(disposeManaged: true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposeManaged)
		{
			// The finalizer path does nothing, because the cached channels are managed objects;
			// only an explicit Dispose closes them.
			if (!disposeManaged)
			{
				return;
			}
			lock (_sync)
			{
				FecharCanais();
				_channels.Clear();
				_channels = null;
				// Because the field is static, this clears the credentials for every instance. The
				// Setar methods dereference it and so throw until a constructor recreates it.
				_credentials = null;
			}
		}
	}
}
